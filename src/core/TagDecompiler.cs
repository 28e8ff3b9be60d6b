/*
 * Writes compiled tags of an open map out as tag files on disk. Each public entry point chooses
 * which tags to write: one tag, a structure BSP with its lightmap, a tag and everything it
 * references, or the whole map. Each chosen tag goes to WriteTagFile as a CompiledTagInterface.
 * WriteTagFile walks the tag's blocks with a stack, writing each block's chunks and then the raw
 * data its fields hold.
 */
using System.Collections.Generic;
using System.IO;
using core.IO;
using core.TagInterface;

namespace core
{
    /// <summary>
    /// Writes tags of a map to tag files: big-endian, a 64-byte header with the tag type at 36, then
    /// the blocks in the order DecompiledTagInterface.RecursivelyReadElements reads them back.
    /// </summary>
    public sealed class TagDecompiler
    {
        public static void Decompile(Meta meta, bool overwrite)
        {
            WriteTagFile(meta.Interface, overwrite);
        }

        /// <summary>
        /// The structure BSP form: the sbsp, and the ltmp of the same BSP.
        /// </summary>
        public static void Decompile(Meta meta, bool overwrite, Map map)
        {
            // Writes the sbsp first. Then, for every BSP entry with the same tag number, it writes
            // that entry's ltmp, unless ltmpnumber is -1.
            Decompile(meta, overwrite);
            foreach (Map.BSPInfo bsp in map.SBSP.sbsp)
                if (bsp.tagnumber == meta.Tag_Number && bsp.ltmpnumber != -1)
                    WriteTagFile(new CompiledTagInterface(bsp.ltmpnumber, map), overwrite);
        }

        /// <summary>
        /// The tag and every tag its references name, followed through, each once.
        /// </summary>
        public static void DecompileRecursive(Meta meta, Map map, bool overwrite)
        {
            // done lets each tag be written only once, so a tag referenced from many places, or
            // references that loop back, still end the walk.
            HashSet<int> done = new HashSet<int>();
            Stack<int> tags = new Stack<int>();
            tags.Push(meta.Tag_Number);
            while (tags.Count > 0)
            {
                int tagnumber = tags.Pop();
                if (!done.Add(tagnumber)) continue;
                // The starting tag uses the interface already open in meta, so its file has that
                // interface's current values; every other tag is read fresh from the map.
                CompiledTagInterface tag = tagnumber == meta.Tag_Number ? meta.Interface : new CompiledTagInterface(tagnumber, map);
                WriteTagFile(tag, overwrite);
                if (tag.Header == null) continue;
                Stack<TagBlock> blocks = new Stack<TagBlock>();
                blocks.Push(tag.Header);
                while (blocks.Count > 0)
                    foreach (TagBlockLayout chunk in blocks.Pop().chunks)
                        foreach (BaseObject o in chunk)
                        {
                            if (o is TagBlock) blocks.Push((TagBlock)o);
                            // The low 16 bits of an ident are the tag's index; -1 and indices past
                            // the end of map.Meta are not followed.
                            if (o is TagReference && ((TagReference)o).Ident != -1 && (((TagReference)o).Ident & 0xFFFF) < map.Meta.Length)
                                tags.Push(((TagReference)o).Ident & 0xFFFF);
                        }
            }
        }

        /// <summary>
        /// Every tag of the map that has a definition.
        /// </summary>
        public static void DecompileMap(Map map, bool overwrite)
        {
            for (int i = 0; i < map.Meta.Length; i++)
                WriteTagFile(new CompiledTagInterface(i, map), overwrite);
        }

        private static void WriteTagFile(CompiledTagInterface tag, bool overwrite)
        {
            // A null Header means there is no layout to write, so no file or directory is made.
            if (tag.Header == null) return;
            string path = Tag_Layouts.GetTagPath(tag.Type) + tag.Tag_Name.Replace('\\', Path.DirectorySeparatorChar) + "." + tag.Tag_Definition.Readable_Name;
            if (File.Exists(path) && !overwrite) return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                EndianIO io = new EndianIO(file, EndianType.BigEndian);
                io.Open();
                // The 64 header bytes are zeroed first, so only the tag type at 36 is set in them.
                io.Out.Write(new byte[64]);
                io.Out.SeekTo(36);
                core.TagInterface.String.WriteString(ref io.Out, tag.Tag_Type, 4);
                io.Out.SeekTo(64);

                Stack<TagBlock> blocks = new Stack<TagBlock>();
                blocks.Push(tag.Header);
                // Blocks come off the stack last in, first out. If a chunk holds block A and then
                // block B, B is written straight after the parent's chunks, and A comes after B
                // and its own children; the reader must follow this order.
                while (blocks.Count > 0)
                {
                    TagBlock block = blocks.Pop();
                    if (block.ChunkCount == 0) continue;
                    block.WriteChunks(ref io.Out, tag.MetaMagic, tag.Offset, MetaInterface.InterfaceMode.DecompiledTagMode);
                    foreach (TagBlockLayout chunk in block.chunks)
                        foreach (BaseObject o in chunk)
                        {
                            if (o is Raw_Tag_Block) blocks.Push(((Raw_Tag_Block)o).Resource_Block);
                            // Raw bytes follow their block's chunks directly, in field order; a
                            // bitmap writes its six levels from 0 to 5.
                            if (o is Data) ((Data)o).Write_Raw(ref io.Out);
                            else if (o is Bitmap_Raw)
                                for (int lod = 0; lod < 6; lod++) ((Bitmap_Raw)o).Write_LOD_Raw(ref io.Out, lod);
                            else if (o is TagBlock) blocks.Push((TagBlock)o);
                        }
                }
                io.Close();
            }
        }
    }
}
