using System.ComponentModel;
using System.Text;
using static core.IO.EndianIO;
using static core.Map;

namespace core.TagInterface
{
    /// <summary>
    /// A fixed-length ASCII string, 32 bytes unless another length is given.
    /// </summary>
    public class String : BaseObject
    {
        private string value = "";
        public String(string name) : this(name, 32) { }
        public String(string name, int length) : base(name) { size = length; type = BaseObjectType.String; }
        public void Read(ref EndianReader BR) { value = ReadString(ref BR, size); }
        public void Write(ref EndianWriter BW) { WriteString(ref BW, value, size); }
        [Category("Values")]
        public string Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }

        /// <summary>
        /// Reads length bytes and gives the text up to the first NUL.
        /// </summary>
        public static string ReadString(ref EndianReader BR, int length)
        {
            string s = Encoding.ASCII.GetString(BR.ReadBytes(length));
            int nul = s.IndexOf('\0');
            return nul < 0 ? s : s.Substring(0, nul);
        }

        /// <summary>
        /// Writes the text in exactly length bytes, cut or filled with NULs.
        /// </summary>
        public static void WriteString(ref EndianWriter BW, string value, int length)
        {
            byte[] bytes = new byte[length];
            Encoding.ASCII.GetBytes(value, 0, System.Math.Min(value.Length, length), bytes, 0);
            BW.Write(bytes);
        }
    }

    /// <summary>
    /// A four-character tag class stored as an int, so a little-endian file holds it back to front.
    /// </summary>
    public class HaloTagType : BaseObject
    {
        private int value;
        public HaloTagType(string name) : base(name) { size = 4; type = BaseObjectType.HaloTagType; }
        public void Read(ref EndianReader BR) { value = BR.ReadInt32(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public string Value { get { return ToTagType(value); } set { this.value = FromTagType(value); } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }

        public static string ToTagType(int value)
        {
            return value == -1 || value == 0 ? "" : new string(new char[] { (char)((value >> 24) & 0xFF), (char)((value >> 16) & 0xFF), (char)((value >> 8) & 0xFF), (char)(value & 0xFF) });
        }

        public static int FromTagType(string tagtype)
        {
            tagtype = (tagtype + "    ").Substring(0, 4);
            return (tagtype[0] << 24) | (tagtype[1] << 16) | (tagtype[2] << 8) | tagtype[3];
        }
    }

    /// <summary>
    /// The ident of a tag (its index in the low 16 bits); shows the tag's name when a map is known.
    /// </summary>
    public class TagIdent : BaseObject
    {
        private int ident = -1;
        private string tagname = "";
        public TagIdent(string name) : base(name) { size = 4; type = BaseObjectType.TagIdent; }
        public void Read(ref EndianReader BR, MetaInterface.InterfaceMode mode, Map map)
        {
            ident = BR.ReadInt32();
            tagname = TagName(ident, map);
        }
        public void Write(ref EndianWriter BW, MetaInterface.InterfaceMode mode) { BW.Write(ident); }
        [Category("Values")]
        public int Ident { get { return ident; } set { ident = value; } }
        [Category("Values")]
        public string Tag_Name { get { return tagname; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }

        /// <summary>
        /// The file name of the tag an ident stands for, or "" for none or without a map.
        /// </summary>
        public static string TagName(int ident, Map map)
        {
            if (map == null || ident == -1 || (ident & 0xFFFF) >= map.FileName.Length) return "";
            return map.FileName[ident & 0xFFFF].Name;
        }
    }

    /// <summary>
    /// A reference to another tag: its class and ident, and for HaloCE a name pointer and length.
    /// </summary>
    public class TagReference : BaseObject
    {
        private HaloVersionEnum haloversion;
        private int tagtype = -1;
        private int namepointer;
        private int namelength;
        private int ident = -1;
        private string tagname = "";

        public TagReference(string name) : this(name, HaloVersionEnum.Halo2) { }
        public TagReference(string name, HaloVersionEnum haloversion)
            : base(name)
        {
            this.haloversion = haloversion;
            size = haloversion == HaloVersionEnum.Halo2 ? 8 : 16;
            type = BaseObjectType.TagReference;
        }

        public void Read(ref EndianReader BR, int metaoffset, MetaInterface.InterfaceMode mode, Map map)
        {
            tagtype = BR.ReadInt32();
            if (haloversion != HaloVersionEnum.Halo2)
            {
                namepointer = BR.ReadInt32();
                namelength = BR.ReadInt32();
            }
            ident = BR.ReadInt32();
            tagname = TagIdent.TagName(ident, map);
        }

        public void Write(ref EndianWriter BW, MetaInterface.InterfaceMode mode)
        {
            BW.Write(tagtype);
            if (haloversion != HaloVersionEnum.Halo2)
            {
                BW.Write(namepointer);
                BW.Write(namelength);
            }
            BW.Write(ident);
        }

        [Category("Values")]
        public string Tag_Type { get { return HaloTagType.ToTagType(tagtype); } set { tagtype = HaloTagType.FromTagType(value); } }
        [Category("Values")]
        public int Ident { get { return ident; } set { ident = value; } }
        /// <summary>
        /// The referenced tag's name, shown beside the field in the grid.
        /// </summary>
        [Category("Values")]
        public new string Name { get { return tagname; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A string id: the string's index in the map's string table in the low 16 bits and its length
    /// in the top 8.
    /// </summary>
    public class StringID : BaseObject
    {
        private int id;
        private string value = "";
        public StringID(string name) : base(name) { size = 4; type = BaseObjectType.StringID; }
        public void Read(ref EndianReader BR, MetaInterface.InterfaceMode mode, Map map)
        {
            id = BR.ReadInt32();
            if (map != null && map.StringIDs != null && (id & 0xFFFF) < map.StringIDs.Length)
                value = map.StringIDs[id & 0xFFFF];
        }
        public void Write(ref EndianWriter BW, MetaInterface.InterfaceMode mode) { BW.Write(id); }
        [Category("Values")]
        public int ID { get { return id; } set { id = value; } }
        [Category("Values")]
        public string Value { get { return value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A memory address, and where it lands in the map file and in its meta.
    /// </summary>
    [TypeConverter(typeof(MetaInterface.BaseObjectConverter))]
    public class Pointer : BaseObject
    {
        private int memory_address;
        private int map_translation_offset;
        private int meta_translation_offset;
        public Pointer(string name) : base(name) { size = 4; type = BaseObjectType.Pointer; }

        /// <summary>
        /// Reads an address and finds its file offset through magic.
        /// </summary>
        public void Read(int magic, Map map, ref EndianReader BR)
        {
            memory_address = BR.ReadInt32();
            map_translation_offset = memory_address - magic;
        }

        [Category("Values")]
        public int Memory_Address { get { return memory_address; } set { memory_address = value; } }
        [Category("Values")]
        public int Map_Translation_Offset { get { return map_translation_offset; } set { map_translation_offset = value; } }
        [Category("Values")]
        public int Meta_Translation_Offset { get { return meta_translation_offset; } set { meta_translation_offset = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }
}
