/*
 * Reads a map file's header, tag index, tag names, string ids and structure BSP list into arrays,
 * choosing the Halo2 or HaloCE reader from the version int at offset 4. Both readers turn each
 * tag's stored meta pointer into a file offset by subtracting a magic. When the map has a scnr
 * tag, they then walk its structure BSP block. SetBSPTag overwrites the offset, size and magic of
 * each sbsp tag, and of each Halo2 ltmp tag, because those tags sit in a BSP block with its own
 * magic. Meta and FileName share indices, so tag number i is Meta[i] and FileName[i].
 */
using System;
using System.Collections.Generic;
using core.IO;
using core.TagInterface;

namespace core
{
    /// <summary>
    /// An open map file: its header, its tags (Meta), their names (FileName), its string ids and
    /// its structure BSPs. The file is read once here; io is left closed for its users to Open.
    /// </summary>
    public class Map
    {
        public enum HaloVersionEnum
        {
            HaloCE,
            HaloCEA,
            Halo2,
        }

        public class MapHeader
        {
            /// <summary>
            /// Values 8 and 13 choose Halo2 and HaloCEA; any other value means HaloCE.
            /// </summary>
            public int Version;
            public int MapSize;
            public int IndexOffset;
            public int IndexSize;
            /// <summary>
            /// HaloCE uses IndexOffset plus this as the end of the last tag's meta.
            /// </summary>
            public int MetaSize;
            public string MapName;
        }

        public class TagInfo
        {
            public string TagType;
            public int Ident;
            public int Offset;
            public int Size;
            /// <summary>
            /// The value subtracted from this tag's pointers: the map's SecondaryMagic, or its
            /// BSP's magic for sbsp and ltmp tags. Meta.GetMetaMagic returns it.
            /// </summary>
            public int Magic;
            /// <summary>
            /// The tag's interface once it is opened, so its edits stay with the map.
            /// </summary>
            public CompiledTagInterface Interface;
        }

        public class NameInfo
        {
            public string Name;
        }

        public class BSPInfo
        {
            /// <summary>
            /// Halo2 stores the BSP block's file offset here; HaloCE stores the sbsp meta's file
            /// offset.
            /// </summary>
            public int offset;
            public int tagnumber;
            /// <summary>
            /// -1 means no lightmap tag; only ReadHalo2 sets it.
            /// </summary>
            public int ltmpnumber = -1;
        }

        public class BSPList
        {
            /// <summary>
            /// Stays empty when the map has no scnr tag.
            /// </summary>
            public BSPInfo[] sbsp = new BSPInfo[0];
        }

        public MapHeader Map_Header = new MapHeader();
        public TagInfo[] Meta;
        public NameInfo[] FileName;
        /// <summary>
        /// Stays empty for HaloCE maps, since ReadHaloCE does not fill it.
        /// </summary>
        public string[] StringIDs = new string[0];
        public BSPList SBSP = new BSPList();
        public string FilePath;
        public HaloVersionEnum HaloVersion;
        /// <summary>
        /// Subtracted from meta pointers to get file offsets; BSP magics are stored per tag
        /// instead.
        /// </summary>
        public int SecondaryMagic;
        /// <summary>
        /// Halo2: where the index's tag entries (class, ident, meta pointer, meta size) begin.
        /// </summary>
        public int TagEntriesOffset;
        public EndianIO io;
        private CompiledTagInterface ugh_interface;

        public Map(string filepath)
        {
            FilePath = filepath;
            io = new EndianIO(filepath, EndianType.LittleEndian);
            io.Open();
            io.In.SeekTo(4);
            Map_Header.Version = io.In.ReadInt32();
            // HaloCEA maps are read by ReadHaloCE too.
            HaloVersion = Map_Header.Version == 8 ? HaloVersionEnum.Halo2 : Map_Header.Version == 13 ? HaloVersionEnum.HaloCEA : HaloVersionEnum.HaloCE;
            Map_Header.MapSize = io.In.ReadInt32();
            io.In.SeekTo(0x10);
            Map_Header.IndexOffset = io.In.ReadInt32();
            if (HaloVersion == HaloVersionEnum.Halo2) ReadHalo2();
            else ReadHaloCE();
            // As io was opened from a path, Close flushes and closes the file; Meta reopens io to
            // read a tag's bytes.
            io.Close();
        }

        /// <summary>
        /// The CompiledTagInterface of the map's ugh! tag, read when first asked for.
        /// </summary>
        public CompiledTagInterface ugh_Interface
        {
            get
            {
                // FindIndex runs on every get, even once the interface is cached; with no ugh! tag
                // the result stays null.
                int ugh = Array.FindIndex(Meta, t => t.TagType == "ugh!");
                if (ugh_interface == null && ugh != -1)
                    ugh_interface = new CompiledTagInterface(ugh, this);
                return ugh_interface;
            }
        }

        /// <summary>
        /// The number of the tag of this type and name, or -1 when there is none.
        /// </summary>
        public int FindByNameAndTagType(string tagtype, string tagname)
        {
            // The first match wins when two tags share a type and name; both readers make FileName
            // as long as Meta.
            for (int i = 0; i < Meta.Length; i++)
                if (Meta[i].TagType == tagtype && FileName[i].Name == tagname) return i;
            return -1;
        }

        private string ReadTagType()
        {
            return HaloTagType.ToTagType(io.In.ReadInt32());
        }

        /// <summary>
        /// Each index entry is a 4-byte offset into the table; entry 2, say, is read at indexoffset
        /// + 8 and points to tableoffset plus its value.
        /// </summary>
        private string[] ReadStrings(int count, int indexoffset, int tableoffset)
        {
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
            {
                io.In.SeekTo(indexoffset + i * 4);
                io.In.SeekTo(tableoffset + io.In.ReadInt32());
                strings[i] = ReadCString();
            }
            return strings;
        }

        private string ReadCString()
        {
            List<byte> bytes = new List<byte>();
            // Bytes above 0x7F decode as '?'; a string with no zero byte reads until ReadByte
            // throws at end of stream.
            for (byte b = io.In.ReadByte(); b != 0; b = io.In.ReadByte()) bytes.Add(b);
            return System.Text.Encoding.ASCII.GetString(bytes.ToArray());
        }

        private void ReadHalo2()
        {
            io.In.SeekTo(0x14);
            Map_Header.IndexSize = io.In.ReadInt32();
            Map_Header.MetaSize = io.In.ReadInt32();
            io.In.SeekTo(0x160);
            int stringcount = io.In.ReadInt32();
            io.In.ReadInt32();
            int stringindex = io.In.ReadInt32();
            int stringtable = io.In.ReadInt32();
            io.In.SeekTo(0x198);
            Map_Header.MapName = core.TagInterface.String.ReadString(ref io.In, 32);
            io.In.SeekTo(0x2C0);
            int filecount = io.In.ReadInt32();
            int filetable = io.In.ReadInt32();
            io.In.ReadInt32();
            int fileindex = io.In.ReadInt32();

            // The index header holds the type count at +4 and the tag count at +0x18.
            io.In.SeekTo(Map_Header.IndexOffset + 4);
            int typecount = io.In.ReadInt32();
            io.In.SeekTo(Map_Header.IndexOffset + 0x18);
            int tagcount = io.In.ReadInt32();
            // Tag entries follow a 0x20-byte header and typecount 0xC-byte type entries; for
            // example, 5 types put them at IndexOffset + 0x5C.
            TagEntriesOffset = Map_Header.IndexOffset + 0x20 + typecount * 0xC;
            int metastart = Map_Header.IndexOffset + Map_Header.IndexSize;

            Meta = new TagInfo[tagcount];
            io.In.SeekTo(TagEntriesOffset);
            for (int i = 0; i < tagcount; i++)
            {
                Meta[i] = new TagInfo();
                Meta[i].TagType = ReadTagType();
                Meta[i].Ident = io.In.ReadInt32();
                Meta[i].Offset = io.In.ReadInt32();
                Meta[i].Size = io.In.ReadInt32();
            }
            // The first tag's pointer is taken to point at metastart. For example, metastart
            // 0x2000 and a first pointer of 0x12000 give magic 0x10000; with no tags the magic is
            // 0.
            SecondaryMagic = tagcount == 0 ? 0 : Meta[0].Offset - metastart;
            foreach (TagInfo t in Meta)
            {
                // Zero offsets stay 0; every tag gets the map magic until SetBSPTag replaces it
                // for BSP tags.
                if (t.Offset != 0) t.Offset -= SecondaryMagic;
                t.Magic = SecondaryMagic;
            }

            StringIDs = ReadStrings(stringcount, stringindex, stringtable);
            string[] names = ReadStrings(filecount, fileindex, filetable);
            FileName = new NameInfo[tagcount];
            for (int i = 0; i < tagcount; i++)
            {
                FileName[i] = new NameInfo();
                // Tags past the name table's end get an empty name, so FileName stays as long as
                // Meta.
                FileName[i].Name = i < names.Length ? names[i] : "";
            }

            // Structure BSPs: the scnr's block of 0x44-byte entries at +0x210. The sbsp meta begins
            // with its BSP block, whose first 0x10 bytes hold the block's size and the addresses of
            // the sbsp data and the ltmp meta.
            int scnr = Array.FindIndex(Meta, t => t.TagType == "scnr");
            if (scnr == -1) return;
            io.In.SeekTo(Meta[scnr].Offset + 0x210);
            int bspcount = io.In.ReadInt32();
            // Converted with the map magic to a file offset.
            int bsppointer = io.In.ReadInt32() - SecondaryMagic;
            SBSP.sbsp = new BSPInfo[bspcount];
            for (int i = 0; i < bspcount; i++)
            {
                io.In.SeekTo(bsppointer + i * 0x44);
                int blockoffset = io.In.ReadInt32();
                int blocksize = io.In.ReadInt32();
                // The BSP block's own magic: its address minus its file offset.
                int bspmagic = io.In.ReadInt32() - blockoffset;
                io.In.SeekTo(bsppointer + i * 0x44 + 0x14);
                int sbspident = io.In.ReadInt32();
                io.In.ReadInt32();
                int ltmpident = io.In.ReadInt32();
                io.In.SeekTo(blockoffset);
                // The block's first int is its size, so blockend is where the ltmp ends.
                int blockend = blockoffset + io.In.ReadInt32();
                io.In.ReadInt32();
                int ltmpaddress = io.In.ReadInt32();
                int ltmpoffset = ltmpaddress - bspmagic;

                BSPInfo bsp = new BSPInfo();
                bsp.offset = blockoffset;
                // The low 16 bits of an ident are used as the tag's index into Meta.
                bsp.tagnumber = sbspident & 0xFFFF;
                // The sbsp runs from the block start to the ltmp, or to blockoffset + blocksize
                // when the ltmp address is 0. For example, a block at 0x400 with bspmagic 0xC00
                // and ltmp address 0x1800 gives ltmpoffset 0xC00 and an sbsp size of 0x800.
                SetBSPTag(bsp.tagnumber, blockoffset, (ltmpaddress == 0 ? blockoffset + blocksize : ltmpoffset) - blockoffset, bspmagic);
                // A -1 ident or a zero address leaves ltmpnumber at -1; otherwise the ltmp runs
                // from its offset to blockend.
                if (ltmpident != -1 && ltmpaddress != 0)
                {
                    bsp.ltmpnumber = ltmpident & 0xFFFF;
                    SetBSPTag(bsp.ltmpnumber, ltmpoffset, blockend - ltmpoffset, bspmagic);
                }
                SBSP.sbsp[i] = bsp;
            }
        }

        private void ReadHaloCE()
        {
            io.In.SeekTo(0x14);
            Map_Header.MetaSize = io.In.ReadInt32();
            io.In.SeekTo(0x20);
            Map_Header.MapName = core.TagInterface.String.ReadString(ref io.In, 32);
            io.In.SeekTo(Map_Header.IndexOffset);
            // The index's first int points at the tag entries at IndexOffset + 0x28. For example,
            // an index at 0x1000 whose first int is 0x51028 gives magic 0x50000.
            int magic = io.In.ReadInt32() - (Map_Header.IndexOffset + 0x28);
            SecondaryMagic = magic;
            io.In.SeekTo(Map_Header.IndexOffset + 0x0C);
            int tagcount = io.In.ReadInt32();

            Meta = new TagInfo[tagcount];
            FileName = new NameInfo[tagcount];
            int[] namepointers = new int[tagcount];
            for (int i = 0; i < tagcount; i++)
            {
                // Each entry is 0x20 bytes: type at +0, ident at +0x0C, then name pointer and meta
                // pointer.
                io.In.SeekTo(Map_Header.IndexOffset + 0x28 + i * 0x20);
                Meta[i] = new TagInfo();
                Meta[i].TagType = ReadTagType();
                io.In.SeekTo(Map_Header.IndexOffset + 0x28 + i * 0x20 + 0x0C);
                Meta[i].Ident = io.In.ReadInt32();
                namepointers[i] = io.In.ReadInt32();
                Meta[i].Offset = io.In.ReadInt32() - magic;
                Meta[i].Magic = magic;
            }
            // A meta runs to the next meta offset, the last to the end of the tag data.
            int[] offsets = Array.ConvertAll(Meta, t => t.Offset);
            Array.Sort(offsets);
            int end = Map_Header.IndexOffset + Map_Header.MetaSize;
            for (int i = 0; i < tagcount; i++)
            {
                // For example, offsets 0x100, 0x180 and 0x300 with an end of 0x400 give sizes
                // 0x80, 0x180 and 0x100; tags sharing an offset get the same size.
                int next = Array.FindIndex(offsets, o => o > Meta[i].Offset);
                Meta[i].Size = (next == -1 ? end : offsets[next]) - Meta[i].Offset;
                // Name pointers are converted with the same magic as meta pointers.
                io.In.SeekTo(namepointers[i] - magic);
                FileName[i] = new NameInfo();
                FileName[i].Name = ReadCString();
            }

            // Structure BSPs: the scnr's block of 0x20-byte entries at +0x5A4. A BSP's first int
            // points at its sbsp meta.
            int scnr = Array.FindIndex(Meta, t => t.TagType == "scnr");
            if (scnr == -1) return;
            io.In.SeekTo(Meta[scnr].Offset + 0x5A4);
            int bspcount = io.In.ReadInt32();
            int bsppointer = io.In.ReadInt32() - magic;
            SBSP.sbsp = new BSPInfo[bspcount];
            for (int i = 0; i < bspcount; i++)
            {
                io.In.SeekTo(bsppointer + i * 0x20);
                int fileoffset = io.In.ReadInt32();
                int bspsize = io.In.ReadInt32();
                // As in ReadHalo2, the BSP magic is the block's address minus its file offset; the
                // block's first int, converted with it, is the sbsp offset.
                int bspmagic = io.In.ReadInt32() - fileoffset;
                io.In.SeekTo(bsppointer + i * 0x20 + 0x1C);
                int ident = io.In.ReadInt32();
                io.In.SeekTo(fileoffset);
                BSPInfo bsp = new BSPInfo();
                bsp.offset = io.In.ReadInt32() - bspmagic;
                bsp.tagnumber = ident & 0xFFFF;
                // The sbsp runs to the block's end; for example, a block at 0x400 of size 0x1000
                // with the sbsp at 0x410 gives size 0xFF0.
                SetBSPTag(bsp.tagnumber, bsp.offset, fileoffset + bspsize - bsp.offset, bspmagic);
                SBSP.sbsp[i] = bsp;
            }
        }

        /// <summary>
        /// Replaces what the index gave a BSP tag; a tagnumber outside Meta throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetBSPTag(int tagnumber, int offset, int size, int magic)
        {
            Meta[tagnumber].Offset = offset;
            Meta[tagnumber].Size = size;
            Meta[tagnumber].Magic = magic;
        }
    }
}
