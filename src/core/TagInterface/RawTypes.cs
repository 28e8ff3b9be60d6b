/*
 * Models tag fields whose bytes sit outside the meta; each one reads and writes its fixed-size
 * entry in the meta through Read and Write. Data keeps its size word and the bytes after it. It
 * also holds the raw bytes themselves, which Read_Raw fills and Write_Raw writes back at exactly
 * the recorded size. Sound_Raw and Animation_Raw swap the entry for a raw pointer and a size.
 * Bitmap_Raw keeps six pointers and sizes, with bytes for each level. Unicode_Raw keeps a string
 * count, two offsets and a block of index chunks. RawDataOffset reads one pointer and parses it.
 */
using System;
using System.ComponentModel;
using System.IO;
using static core.IO.EndianIO;
using static core.Map;

namespace core.TagInterface
{
    /// <summary>
    /// A data field: its size, then (Halo2) a pointer or (HaloCE) flags, file offset, pointer and
    /// zero. The raw bytes it stands for are held in ms once read.
    /// </summary>
    public class Data : BaseObject
    {
        public enum RawDataTypes
        {
            Normal,
            H2_mode1,
            H2_mode2,
            H2_weat,
            H2_DECR,
            H2_PRTM,
            H2_ugh_coconuts,
            H2_sbsp_visualmesh,
            H2_sbsp_water,
            H2_sbsp_scenery,
            H2_sbsp_lightmap,
            H2_sbsp_unknown1,
        }

        /// <summary>
        /// Null until Read_Raw runs; until then Raw_Data gives an empty array.
        /// </summary>
        public MemoryStream ms;
        protected int rawdatasize;
        protected RawDataTypes rawdatatype;
        private HaloVersionEnum haloversion;
        /// <summary>
        /// The size - 4 bytes after the size word, kept as read so Write can put them back
        /// unchanged; null before any Read.
        /// </summary>
        private byte[] rest;

        public Data(string name, HaloVersionEnum haloversion, RawDataTypes rawdatatype)
            : base(name)
        {
            this.haloversion = haloversion;
            this.rawdatatype = rawdatatype;
            // 8 bytes is the size word plus a pointer; 20 is the size word plus four more HaloCE
            // words.
            size = haloversion == HaloVersionEnum.Halo2 ? 8 : 20;
            type = BaseObjectType.Data;
        }

        [Browsable(false)]
        public HaloVersionEnum HaloVersion { get { return haloversion; } }

        [Category("Values")]
        public int Total_Raw_Data_Size { get { return rawdatasize; } }

        [Category("Values")]
        public byte[] Raw_Data { get { return ms == null ? new byte[0] : ms.ToArray(); } }

        /// <summary>
        /// Reads Total_Raw_Data_Size bytes from where the reader stands.
        /// </summary>
        public virtual void Read_Raw(ref EndianReader BR)
        {
            ms = new MemoryStream();
            // ms is replaced, not appended to, so it holds only the bytes of the last read.
            ms.Write(BR.ReadBytes(Total_Raw_Data_Size), 0, Total_Raw_Data_Size);
        }

        /// <summary>
        /// Writes exactly Total_Raw_Data_Size bytes: the raw bytes held, filled up with zeros.
        /// </summary>
        public void Write_Raw(ref EndianWriter BW)
        {
            byte[] held = Raw_Data;
            // With 10 bytes held and a size of 16, the file gets those 10 bytes and six zeros.
            // With 20 held, only the first 16 go out, so the next field starts where the size
            // says.
            byte[] raw = new byte[Total_Raw_Data_Size];
            Array.Copy(held, raw, Math.Min(raw.Length, held.Length));
            BW.Write(raw);
        }

        public virtual void Read(ref EndianReader BR)
        {
            rawdatasize = BR.ReadInt32();
            rest = BR.ReadBytes(size - 4);
        }

        public virtual void Write(ref EndianWriter BW)
        {
            BW.Write(rawdatasize);
            // With no prior Read, the tail of the entry is written as zeros.
            BW.Write(rest ?? new byte[size - 4]);
        }

        /// <summary>
        /// MemberwiseClone copies references, so a clone shares ms and rest with the original.
        /// </summary>
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// Raw sound data: a raw pointer (RawDataOffset) and a size.
    /// </summary>
    public class Sound_Raw : Data
    {
        private RawDataOffset raw_offset = new RawDataOffset("Raw Offset");

        public Sound_Raw(string name, HaloVersionEnum haloversion)
            : base(name, haloversion, RawDataTypes.Normal)
        {
            // The entry is a 4-byte pointer and a 4-byte size, so rest is never read or written
            // here.
            size = 8;
            type = BaseObjectType.Sound_Raw;
        }

        [TypeConverter(typeof(MetaInterface.BaseObjectConverter))]
        public RawDataOffset Raw_Offset { get { return raw_offset; } }

        public override void Read(ref EndianReader BR)
        {
            raw_offset.Read(ref BR);
            rawdatasize = BR.ReadInt32();
        }

        public override void Write(ref EndianWriter BW)
        {
            raw_offset.Write(ref BW);
            BW.Write(rawdatasize);
        }

        public override BaseObject Clone()
        {
            Sound_Raw clone = (Sound_Raw)MemberwiseClone();
            // raw_offset gets its own copy, so reading into the clone's pointer leaves the
            // original's as it was.
            clone.raw_offset = (RawDataOffset)raw_offset.Clone();
            return clone;
        }
    }

    /// <summary>
    /// Raw animation data, stored as sound data is: a raw pointer and a size.
    /// </summary>
    public class Animation_Raw : Sound_Raw
    {
        public Animation_Raw(string name, HaloVersionEnum haloversion)
            : base(name, haloversion)
        {
            type = BaseObjectType.Animation_Raw;
        }
    }

    /// <summary>
    /// A bitmap's six levels of detail: six raw pointers, then six sizes.
    /// </summary>
    public class Bitmap_Raw : BaseObject
    {
        private RawDataOffset[] lod_offsets = new RawDataOffset[6];
        private int[] lod_sizes = new int[6];
        private byte[][] lod_data = new byte[6][];

        public Bitmap_Raw(string name)
            : base(name)
        {
            // 48 bytes is six 4-byte pointers followed by six 4-byte sizes.
            size = 48;
            type = BaseObjectType.Bitmap_Raw;
            for (int i = 0; i < 6; i++) lod_offsets[i] = new RawDataOffset("LOD " + i);
        }

        [Browsable(false)]
        public RawDataOffset[] LOD_Raw_Data_Offset { get { return lod_offsets; } }

        [Category("Values")]
        public int[] LOD_Sizes { get { return lod_sizes; } }

        public void Read(ref EndianReader BR)
        {
            for (int i = 0; i < 6; i++) lod_offsets[i].Read(ref BR);
            for (int i = 0; i < 6; i++) lod_sizes[i] = BR.ReadInt32();
        }

        public void Write(ref EndianWriter BW)
        {
            for (int i = 0; i < 6; i++) lod_offsets[i].Write(ref BW);
            for (int i = 0; i < 6; i++) BW.Write(lod_sizes[i]);
        }

        public void Read_LOD_Raw(ref EndianReader BR, int lod)
        {
            lod_data[lod] = BR.ReadBytes(lod_sizes[lod]);
        }

        public void Write_LOD_Raw(ref EndianWriter BW, int lod)
        {
            // A level whose bytes were never read is written as lod_sizes[lod] zeros, so the
            // written length still matches the size.
            BW.Write(lod_data[lod] ?? new byte[lod_sizes[lod]]);
        }

        public override BaseObject Clone()
        {
            Bitmap_Raw clone = (Bitmap_Raw)MemberwiseClone();
            clone.lod_offsets = new RawDataOffset[6];
            for (int i = 0; i < 6; i++) clone.lod_offsets[i] = (RawDataOffset)lod_offsets[i].Clone();
            clone.lod_sizes = (int[])lod_sizes.Clone();
            // The outer array is new, but each level's byte array is the same one the original
            // holds.
            clone.lod_data = (byte[][])lod_data.Clone();
            return clone;
        }
    }

    /// <summary>
    /// Unicode strings: the count, the offset of their index (one String_Index each), the size of
    /// the string table, and its offset; the table's bytes are the raw data.
    /// </summary>
    public class Unicode_Raw : Data
    {
        public class String_Index : TagBlockLayout
        {
            /// <summary>
            /// One shared layout; TagBlock.CreateChunks builds each chunk from it with New().
            /// </summary>
            public static readonly String_Index Layout = new String_Index();

            public StringID name = new StringID("Name");
            public LongInteger offset = new LongInteger("Offset");

            public String_Index()
            {
                Add(name);
                Add(offset);
            }
        }

        private int index_offset;
        private int table_offset;
        private TagBlock unicode_strings;

        public Unicode_Raw(string name)
            : base(name, HaloVersionEnum.Halo2, RawDataTypes.Normal)
        {
            // Four ints: string count, index offset, raw data size and table offset.
            size = 16;
            type = BaseObjectType.Unicode_Raw;
            unicode_strings = new TagBlock(name, String_Index.Layout, HaloVersionEnum.Halo2);
        }

        [Category("Values")]
        public int Index_Offset { get { return index_offset; } set { index_offset = value; } }
        [Category("Values")]
        public int Table_Offset { get { return table_offset; } set { table_offset = value; } }
        public TagBlock Unicode_Strings { get { return unicode_strings; } }

        public override void Read(ref EndianReader BR)
        {
            // Only the count is used here, to make that many String_Index chunks; their fields are
            // not read in this method.
            unicode_strings.CreateChunks(BR.ReadInt32());
            index_offset = BR.ReadInt32();
            rawdatasize = BR.ReadInt32();
            table_offset = BR.ReadInt32();
        }

        public override void Write(ref EndianWriter BW)
        {
            // The count written is the number of chunks now held, so adding or removing chunks
            // changes it.
            BW.Write(unicode_strings.ChunkCount);
            BW.Write(index_offset);
            BW.Write(rawdatasize);
            BW.Write(table_offset);
        }

        public override BaseObject Clone()
        {
            Unicode_Raw clone = (Unicode_Raw)MemberwiseClone();
            // The string block is cloned, so the clone's chunks can change without touching the
            // original's.
            clone.unicode_strings = (TagBlock)unicode_strings.Clone();
            return clone;
        }
    }

    /// <summary>
    /// A raw data pointer: which file the data is in, and its offset there (Functions.ParsePointer).
    /// </summary>
    public class RawDataOffset : BaseObject
    {
        private int pointer;
        private int data_offset;
        private MapTypes map_location;

        public RawDataOffset(string name) : base(name) { size = 4; type = BaseObjectType.RawDataOffset; }

        public void Read(ref EndianReader BR)
        {
            // Write puts back pointer exactly as read. Data_Offset and Map_Location are what
            // Functions.ParsePointer makes of a copy of it, and they are never written.
            pointer = BR.ReadInt32();
            data_offset = pointer;
            Functions.ParsePointer(ref data_offset, ref map_location);
        }

        public void Write(ref EndianWriter BW) { BW.Write(pointer); }

        [Category("Values")]
        public MapTypes Map_Location { get { return map_location; } }
        [Category("Values")]
        public int Data_Offset { get { return data_offset; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }
}
