/*
 * Main window of the map tool. Opening a .map file builds a Map and lists its tags in MetaTree.
 * Selecting a node resolves a tag number, wraps it in a Meta and shows its header in MetaGrid. The
 * fields map, selectedMeta and tagnumber carry that selection into the menu and toolbar handlers,
 * which export, compile, save, convert or rebuild. Most handlers therefore expect a map to be open
 * and a tag to be selected first.
 */
using System;
using System.Windows.Forms;
using core.H1.tagconverter;

namespace core
{
    public partial class HaloForm : Form
    {
        #region Variables

        /// <summary>
        /// Currently open map; it is replaced on each confirmed Open and passed by ref into the
        /// tree-building and Meta calls.
        /// </summary>
        private Map map;
        /// <summary>
        /// Set to null whenever the selection resolves to tag number -1.
        /// </summary>
        private Meta selectedMeta;
        private int tagnumber;
        private FormFunctions ff = new FormFunctions();
        /// <summary>
        /// Governs both how AddMetasToTreeview builds the tree and how MetaTree_AfterSelect reads a
        /// node back, so the two views must stay in step.
        /// </summary>
        private FormFunctions.MetaView metatreedisplaytype = FormFunctions.MetaView.TagType;
        ProgramSettings ps = new ProgramSettings();

        #endregion

        #region Methods


        public HaloForm()
        {
            InitializeComponent();
            // The shared tag layout table is created with the form, before any map can be opened
            // from it.
            Tag_Layouts.Layouts = new Tag_Layouts();

        }

        private void OpenHaloMapButton_Click(object sender, EventArgs e)
        {
            if (OpenHaloMapDialog.ShowDialog() == DialogResult.Cancel)
                return;
            map = new Map(OpenHaloMapDialog.FileName);
            this.Text = map.Map_Header.MapName + " - " + map.FilePath;
            AddMetasToTreeview();
        }
        
        /// <summary>
        /// Builds MetaTree from the current map in the layout chosen by metatreedisplaytype; any
        /// other view value leaves the tree as it is.
        /// </summary>
        public void AddMetasToTreeview()
        {
            switch(metatreedisplaytype)
            {
                case FormFunctions.MetaView.Folder:
                    ff.AddMetaByFolderToTreeView(ref map, ref MetaTree);
                    break;
                case FormFunctions.MetaView.TagType:
                    ff.AddMetaByTagTypeToTreeView(ref map, ref MetaTree);
                    break;
            }
        }

        private void MetaTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string tagtype = "";
            string tagname = "";
            switch (metatreedisplaytype)
            {
                case FormFunctions.MetaView.Folder:
                    // Folder view keeps the tag number in each node's Tag object.
                    tagnumber = (int)MetaTree.SelectedNode.Tag;
                    break;
                case FormFunctions.MetaView.TagType:
                    // In tag-type view, root nodes are tag types and give -1. A child node is
                    // looked up by its own text as the tag name and its parent's text as the tag
                    // type.
                    if (MetaTree.SelectedNode.Parent == null)
                    {
                        tagnumber = -1;
                    }
                    else
                    {
                        tagname = MetaTree.SelectedNode.Text;
                        tagtype = MetaTree.SelectedNode.Parent.Text;
                        tagnumber = map.FindByNameAndTagType(tagtype, tagname);
                    }
                    break;
            }
            // With no tag, Convert is disabled and selectedMeta is cleared; MetaGrid keeps
            // whatever object it showed before.
            if (tagnumber == -1)
            {
                ConvertButton.Enabled = false;
                selectedMeta = null;
                return;
            }
            selectedMeta = new Meta(tagnumber, ref map);
            if (selectedMeta.Interface != null)
                MetaGrid.SelectedObject = selectedMeta.Interface.Header;

            // Chooses what Convert opens. On CE and CEA maps, sbsp tags get the SBSP menu and coll
            // tags the collision menu. Every other tag type, and every Halo2 tag, disables it.
            switch (map.HaloVersion)
            {
                case Map.HaloVersionEnum.HaloCEA:
                case Map.HaloVersionEnum.HaloCE:
                    switch (map.Meta[tagnumber].TagType)
                    {
                        case "sbsp":
                            ConvertButton.DropDown = sbspConvertContext;
                            ConvertButton.Enabled = true;
                            break;
                        case "coll":
                            ConvertButton.DropDown = collConvertContext;
                            ConvertButton.Enabled = true;
                            break;
                        default:
                            ConvertButton.Enabled = false;
                            break;
                    }
                    break;
                case Map.HaloVersionEnum.Halo2:
                    switch(map.Meta[tagnumber].TagType)
                    {
                        default:
                            ConvertButton.Enabled = false;
                            break;
                    }
                    break;
            }
        }
     
        /// <summary>
        /// The open map is the source. The second map must be Halo2; otherwise the prompt is shown
        /// again and nothing is converted.
        /// </summary>
        private void convertSBSPCollisionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Choose an H2 Map");
            if (OpenHaloMapDialog.ShowDialog() == DialogResult.Cancel)
                return;
            Map h2map = new Map(OpenHaloMapDialog.FileName);
            if (h2map.HaloVersion != Map.HaloVersionEnum.Halo2)
            {
                MessageBox.Show("Choose an H2 Map");
                return;
            }
            BSPConvert.Convert(map, h2map);
        }

        private void decompilemetatomapbutton_Click(object sender, EventArgs e)
        { 
            // Only sbsp tags also pass the open map to the export call.
            if (selectedMeta.TagType == "sbsp")
            {
                TagDecompiler.Decompile(selectedMeta, ProgramSettings.OverwriteExistingTags, map);
            }
            else
            {
                TagDecompiler.Decompile(selectedMeta, ProgramSettings.OverwriteExistingTags);
            }
            MessageBox.Show("Done");
        }

        /// <summary>
        /// Shows the collision tree for the selected tag, built from its tag number and the open
        /// map, and waits until it closes.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Collision_Converter.CollisionConverter converter = new Collision_Converter.CollisionConverter(selectedMeta.Tag_Number, map);
            converter.ShowDialog();
        }

        private void loadTagInPropertyGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            if (openfile.ShowDialog() == DialogResult.Cancel)
                return;
            // Reads a tag file using the open map's Halo version, so a map must be loaded first;
            // the tag is only shown and is not written anywhere.
            DecompiledTagInterface tag = new DecompiledTagInterface(openfile.FileName, map.HaloVersion, false);
            MetaGrid.SelectedObject = tag.Header;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ps.ShowDialog();
        }

        private void compilemetatomapbutton_Click(object sender, EventArgs e)
        {
            // Recompiles the selected tag's interface at the tag's own offset and magic and writes
            // the raw result to a fixed path.
            Meta rawmeta = TagCompiler.CompileMetaFromTagInterface(selectedMeta.Interface, selectedMeta.Offset, selectedMeta.Magic);
            rawmeta.SaveMetaToFile("C:\\newcompiled.data");
        }

        private void savemetabutton_Click(object sender, EventArgs e)
        {
            selectedMeta.SaveMetaToFile("C:\\newmeta.data");
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The compiled tag overwrites the map at the first sbsp entry's offset. Then a pointer
            // is read 532 bytes into tag 3's meta, and the size and address it leads to are
            // rewritten.
            Meta rawmeta = TagCompiler.CompileMetaFromTagInterface(selectedMeta.Interface, selectedMeta.Offset, selectedMeta.Magic);
            map.io.Open();
            map.io.Out.SeekTo(map.SBSP.sbsp[0].offset);
            map.io.Out.Write(rawmeta.MS.ToArray());
            map.io.In.SeekTo(map.Meta[3].Offset + 532);
            TagInterface.Pointer ptrbsp = new TagInterface.Pointer("");
            ptrbsp.Read(map.SecondaryMagic, map, ref map.io.In);

            // The new size goes 4 bytes past the pointer's translated offset, and offset plus
            // magic is written directly after it.
            map.io.Out.SeekTo(ptrbsp.Map_Translation_Offset + 4);
            map.io.Out.Write(rawmeta.Size);

            int newptroffset = rawmeta.Offset + rawmeta.Magic;

            map.io.Out.Write(newptroffset);

            map.io.Out.SeekTo(28);
          
            // The int at file offset 28 becomes map size minus index offset plus the new size; for
            // example, 1000 - 600 + 50 gives 450.
            int newmapsize = (map.Map_Header.MapSize - map.Map_Header.IndexOffset) + rawmeta.Size;

            map.io.Out.Write(newmapsize);
            map.io.Close();
        }
    

        private void loadTagAndCompileToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            if (openfile.ShowDialog() == DialogResult.Cancel)
                return;
            DecompiledTagInterface tag = new DecompiledTagInterface(openfile.FileName, map.HaloVersion, false);
            Meta rawmeta = TagCompiler.CompileMetaFromTagInterface(tag, selectedMeta.Offset, selectedMeta.Magic);
            rawmeta.SaveMetaToFile("C:\\newcompiled.data");
        }

    

        private void decompilerecursive_Click(object sender, EventArgs e)
        {
            TagDecompiler.DecompileRecursive(selectedMeta, map, ProgramSettings.OverwriteExistingTags);
            MessageBox.Show("Done");
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Times the whole-map pass with DateTime.Now and shows the elapsed TimeSpan instead of a
        /// done message.
        /// </summary>
        private void decompilemap_Click(object sender, EventArgs e)
        {
            DateTime before = DateTime.Now;
            TagDecompiler.DecompileMap(map, ProgramSettings.OverwriteExistingTags);
            DateTime after = DateTime.Now;
            MessageBox.Show((after - before).ToString());
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            Rebuilder.Rebuilder rb = new Rebuilder.Rebuilder(map);
            rb.ShowDialog();
        }
        #endregion
    }
}
