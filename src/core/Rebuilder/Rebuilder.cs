using System;
using System.IO;
using System.Windows.Forms;
using core.IO;

namespace core.Rebuilder
{
    /// <summary>
    /// Rebuilds an open Halo2 map into a new map file: each tag's meta is compiled from its
    /// interface (or copied, where its layout doesn't hold all of it) and laid out after the index
    /// in tag order, the index and header sizes are set to match, and all else is copied as it is.
    /// </summary>
    public partial class Rebuilder : Form
    {
        private Map map;

        public Rebuilder(Map map)
        {
            InitializeComponent();
            this.map = map;
        }

        private void RebuildButton_Click(object sender, EventArgs e)
        {
            if (map.HaloVersion != Map.HaloVersionEnum.Halo2)
            {
                MessageBox.Show("The Rebuilder rebuilds Halo2 maps.");
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Map (*.map) | *.map";
            if (dialog.ShowDialog() == DialogResult.Cancel)
                return;
            Rebuild(dialog.FileName);
            MessageBox.Show("Done");
        }

        public void Rebuild(string filename)
        {
            int metastart = map.Map_Header.IndexOffset + map.Map_Header.IndexSize;
            MemoryStream ms = new MemoryStream();
            EndianIO io = new EndianIO(ms, EndianType.LittleEndian);
            io.Open();
            map.io.Open();
            map.io.In.SeekTo(0);
            io.Out.Write(map.io.In.ReadBytes(metastart));
            map.io.Close();

            for (int i = 0; i < map.Meta.Length; i++)
            {
                // The structure BSP's tags (meta pointer 0) stay in their BSP block.
                if (map.Meta[i].TagType == "sbsp" || map.Meta[i].TagType == "ltmp") continue;
                int offset = (int)ms.Length;
                Map.TagInfo tag = map.Meta[i];
                CompiledTagInterface tagi = tag.Interface ?? new CompiledTagInterface(i, map);
                byte[] metabytes = tagi.Header == null ? null : TagCompiler.CompileMetaFromTagInterface(tagi, offset, map.SecondaryMagic).MS.ToArray();
                // A layout that doesn't hold all of the meta would lose the rest: the map's bytes are kept.
                if (metabytes == null || metabytes.Length < tag.Size) metabytes = new Meta(i, ref map).MS.ToArray();
                io.Out.SeekTo(offset);
                io.Out.Write(metabytes);
                io.Out.SeekTo(map.TagEntriesOffset + i * 0x10 + 8);
                io.Out.Write(offset + map.SecondaryMagic);
                io.Out.Write(metabytes.Length);
            }

            io.Out.SeekTo(8);
            io.Out.Write((int)ms.Length);
            io.Out.SeekTo(0x18);
            io.Out.Write((int)ms.Length - metastart);
            io.Close();
            File.WriteAllBytes(filename, ms.ToArray());
        }
    }
}
