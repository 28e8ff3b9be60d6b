/*
 * Reads a compiled tag out of a map into an in-memory tree of tag blocks, and supplies the
 * converters a property grid uses to show tag objects. MetaInterface holds what any tag view
 * shares: version, name, type, definition, mode and the root header block. CompiledTagInterface
 * looks up the tag's layout by its type and sets up a one-chunk header at the tag's offset. It
 * then walks every nested block depth-first, reading each block's chunks and any raw data they
 * point to, from this map or from the shared maps kept in ProgramSettings. Sound tags get extra
 * sound data attached after the walk.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;
using static core.IO.EndianIO;
using core.TagInterface;

namespace core
{
    public class MetaInterface
    {
        /// <summary>
        /// Gives the one-line text a property grid shows for a collapsed object. Only conversion to
        /// string is handled, per object kind; every other case, including other target types,
        /// yields an empty string rather than deferring to the base class.
        /// </summary>
        public class BaseObjectConverter : ExpandableObjectConverter
        {
            public override object ConvertTo(
                ITypeDescriptorContext context,
                CultureInfo culture,
                object value,
                Type destType)
            {
                if (destType == typeof(string))
                {
                    if (value is Pointer)
                    {
                        // Every Pointer shows the fixed label "Offsets" instead of a value.
                        return "Offsets";
                    }
                    if (value is TagBlockLayout)
                    {
                        TagBlockLayout tagblock = (TagBlockLayout)value;
                        // A chunk layout is labelled with the name of the block that owns it, so
                        // all chunks of one block show the same text.
                        return tagblock.Parent.Name;
                    }
                    if (value is TagBlock)
                    {
                        TagBlock tagblock = (TagBlock)value;
                        return tagblock.Name;
                    }
                    if (value is TagReference)
                    {
                        TagReference tagref = (TagReference)value;
                        return tagref.Name;
                    }
                }

                return "";
            }
        }
        /// <summary>
        /// Both converters mark their standard values as supported and exclusive, so a property
        /// grid offers a drop-down and refuses typed text outside that list; neither converter
        /// supplies the list itself here.
        /// </summary>
        public class TagTypeConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
        }
        public class TagReferenceConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
        }
        /// <summary>
        /// The mode is handed on to ReadChunks during the walk, except for the unicode index read,
        /// which always passes CompiledTagMode.
        /// </summary>
        public enum InterfaceMode
        {
            DecompiledTagMode,
            CompiledTagMode
        }

        /// <summary>
        /// The derived constructors set these fields; the base constructor only records the mode.
        /// </summary>
        protected Map.HaloVersionEnum type;
        protected string tagname;
        protected string tagtype;
        protected TagBlock header;
        protected TagDefinition tagdef;
        protected InterfaceMode mode;

        public Map.HaloVersionEnum Type { get { return type; } }
        public string Tag_Name { get { return tagname; } }
        public string Tag_Type { get { return tagtype; } }
        public TagDefinition Tag_Definition { get { return tagdef; } }

        /// <summary>
        /// Header is the root of the tree that Read fills. It has one chunk, and BSPConvert and the
        /// sound step reach the tag's fields through GetChunk(0).
        /// </summary>
        public TagBlock Header { get { return header; } set { header = value; } }
        public InterfaceMode Mode { get { return mode; } }

        public MetaInterface(InterfaceMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// The base does nothing; CompiledTagInterface overrides it to fill Header from the map.
        /// </summary>
        public virtual void Read()
        {
        }

    }

    public class CompiledTagInterface : MetaInterface
    {
        /// <summary>
        /// The map the tag belongs to. Its io stream is opened and closed around each Read, and its
        /// Meta and FileName tables supply the tag's identity.
        /// </summary>
        Map map;


        /// <summary>
        /// Meta magic for this tag, from Meta.GetMetaMagic. Added to the tag's file offset it gives
        /// the header's memory address. It is passed to every ReadChunks call in the walk except
        /// the unicode index read, which passes 0.
        /// </summary>
        private int magic;
        private int ident;

        private int tagnumber;
        /// <summary>
        /// File offset of the tag's data, from the map's Meta table. The header is read from here,
        /// and BSPConvert measures relocated blocks from it.
        /// </summary>
        private int offset;

        public int MetaMagic { get { return magic; } }
        public int Ident { get { return ident; } }
        public int Tag_Number { get { return tagnumber; } }
        public int Offset { get { return offset; } }

        /// <summary>
        /// Sets only the version. Map, header, offsets and magic stay unset, and Read depends on
        /// all of them, so an instance built this way is not read from a map.
        /// </summary>
        public CompiledTagInterface(Map.HaloVersionEnum type) : base(InterfaceMode.CompiledTagMode)
        {
            this.type = type;
        }
        public CompiledTagInterface(int tagnumber, Map map)
            : base(InterfaceMode.CompiledTagMode)
        {
            this.map = map;
            this.type = map.HaloVersion;

            // The definition is looked up in the version's layout set by the tag type recorded for
            // this tag number.
            tagdef = Tag_Layouts.GetTagCategory(map.HaloVersion).GetTagDefinitionByTagType(map.Meta[tagnumber].TagType);
            // With no layout for the type the constructor stops here: header, tag number, name and
            // offsets keep their defaults and nothing is read, so Header can be null.
            if (tagdef == null)
                return;

            // The root block is built with one chunk from the definition's layout.
            header = new TagBlock(tagdef.TagType, tagdef.Layout, 1, this.Type);

            this.tagnumber = tagnumber;
            this.ident = map.Meta[Tag_Number].Ident;
            this.tagtype = map.Meta[Tag_Number].TagType;
            this.tagname = map.FileName[Tag_Number].Name;
            this.offset = map.Meta[Tag_Number].Offset;
            // All of these must be set before Read, which uses offset and magic and reads through
            // map.
            this.magic = Meta.GetMetaMagic(Tag_Number, ref map);

            Read();

            // The sound resource object is created only after Read, so chunk 0 is already filled
            // when it is passed, with the map's ugh interface, to LoadSoundDataFromUgh.
            if (tagtype == "snd!")
            {
                core.H2.snd_ snd = (core.H2.snd_)Header.GetChunk(0);
                snd.Sound_Resource = new core.H2.Sound_Resource_Layout();
                snd.Sound_Resource.LoadSoundDataFromUgh(snd, map.ugh_Interface);
            }
        }

        public override void Read()
        {
            // For example, a tag at offset 0x2000 with magic 0x10000 gets memory address 0x12000.
            // The map offset and map translation offset are both the tag's file offset, which is
            // where the walk first seeks.
            header.Translation.Memory_Address = offset + magic;
            header.SetMapOffset(Offset);
            header.Translation.Map_Translation_Offset = Offset;
                 

            // recursive tagblock traversing
            map.io.Open();
            // The finally closes the map stream even when a read throws; the shared-map streams
            // are neither opened nor closed here.
            try { RecursivelyReadElements(header); }
            finally { map.io.Close(); }
        }

        /// <summary>
        /// The walk is iterative: an explicit stack replaces recursion, so deep nesting does not
        /// grow the call stack. Blocks are popped last-in first-out, so the last child pushed from
        /// a chunk is read first. The order does not change the result, because each block seeks to
        /// its own offset before reading.
        /// </summary>
        private void RecursivelyReadElements(TagBlock tagblock)
        {
            // Do a depth-first search of the tagblocks and read their data

            Stack<TagBlock> tbstack = new Stack<TagBlock>();
            tbstack.Push(tagblock);

            while (tbstack.Count > 0)
            {
                TagBlock currtb = tbstack.Pop();
                // DoEvents lets the window handle its messages once per block during a long read,
                // which also means UI events can run in the middle of the walk.
                Application.DoEvents();
                // An empty block has nothing to read and no children to push.
                if (currtb.ChunkCount == 0) continue;

                // Every read seeks first, because the raw reads below move the same stream away
                // from where the previous block ended.
                map.io.In.SeekTo(currtb.Translation.Map_Translation_Offset);
                // ReadChunks fills the block's chunks from the stream. The child blocks and raw
                // objects found in them below carry the counts and offsets it read.
                currtb.ReadChunks(ref map.io.In, Offset, magic, mode, map, map.HaloVersion);

                foreach (TagBlockLayout tbl in currtb.chunks)
                {
                    foreach (BaseObject bo in tbl)
                    {
                        switch (bo.Type)
                        {
                            case BaseObjectType.Raw_Tag_Block:
                                {
                                    Raw_Tag_Block rtb = (Raw_Tag_Block)bo;
                                    // The raw block's resource block is pushed like any other
                                    // child, so its chunks are read later from its own offset.
                                    TagBlock child = rtb.Resource_Block;
                                    tbstack.Push(child);

                                    // Map_Location picks the stream. Internal uses this map; the
                                    // other three use the streams that the Settings dialog's OK
                                    // button opens when a path is given, and those stay null until
                                    // then. A location outside these four cases reads nothing.
                                    switch (rtb.Raw_Offset.Map_Location)
                                    {
                                        case MapTypes.Internal:
                                            map.io.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref map.io.In);
                                            break;
                                        case MapTypes.MPShared:
                                            ProgramSettings.MP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.MP_Shared_IO.In);
                                            break;
                                        case MapTypes.SPShared:
                                            ProgramSettings.SP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.SP_Shared_IO.In);
                                            break;
                                        case MapTypes.MainMenu:
                                            ProgramSettings.Main_Menu_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.Main_Menu_IO.In);
                                            break;
                                    }
                                }
                                break;
                            case BaseObjectType.Sound_Raw:
                                {
                                    // Sound raw, like animation raw below, makes the same four-way
                                    // stream choice as a raw tag block but has no child block to
                                    // push.
                                    Sound_Raw rtb = (Sound_Raw)bo;
                                    switch (rtb.Raw_Offset.Map_Location)
                                    {
                                        case MapTypes.Internal:
                                            map.io.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref map.io.In);
                                            break;
                                        case MapTypes.MPShared:
                                            ProgramSettings.MP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.MP_Shared_IO.In);
                                            break;
                                        case MapTypes.SPShared:
                                            ProgramSettings.SP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.SP_Shared_IO.In);
                                            break;
                                        case MapTypes.MainMenu:
                                            ProgramSettings.Main_Menu_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.Main_Menu_IO.In);
                                            break;
                                    }
                                }
                                break;
                            case BaseObjectType.Animation_Raw:
                                {
                                    Animation_Raw rtb = (Animation_Raw)bo;
                                    switch (rtb.Raw_Offset.Map_Location)
                                    {
                                        case MapTypes.Internal:
                                            map.io.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref map.io.In);
                                            break;
                                        case MapTypes.MPShared:
                                            ProgramSettings.MP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.MP_Shared_IO.In);
                                            break;
                                        case MapTypes.SPShared:
                                            ProgramSettings.SP_Shared_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.SP_Shared_IO.In);
                                            break;
                                        case MapTypes.MainMenu:
                                            ProgramSettings.Main_Menu_IO.In.SeekTo(rtb.Raw_Offset.Data_Offset);
                                            rtb.Read_Raw(ref ProgramSettings.Main_Menu_IO.In);
                                            break;
                                    }
                                }
                                break;
                            case BaseObjectType.Unicode_Raw:
                                {
                                    Unicode_Raw rtb = (Unicode_Raw)bo;
                                    // Unicode strings take two reads, both from this map only:
                                    // first the index chunks at Index_Offset, read with offset and
                                    // magic 0, then the string table at Table_Offset.
                                    map.io.In.SeekTo(rtb.Index_Offset);
                                    rtb.Unicode_Strings.ReadChunks(ref map.io.In, 0, 0, InterfaceMode.CompiledTagMode, map, map.HaloVersion);
                                    map.io.In.SeekTo(rtb.Table_Offset);
                                    rtb.Read_Raw(ref map.io.In);

                                }
                                break;
                            case BaseObjectType.Bitmap_Raw:
                                {
                                    Bitmap_Raw rtb = (Bitmap_Raw)bo;
                                    // A bitmap has six LOD slots, each with its own location, so
                                    // one bitmap can draw from several files; Read_LOD_Raw is told
                                    // which slot i it fills.
                                    for (int i = 0; i < 6; i++)
                                    {
                                        switch (rtb.LOD_Raw_Data_Offset[i].Map_Location)
                                        {
                                            case MapTypes.Internal:
                                                map.io.In.SeekTo(rtb.LOD_Raw_Data_Offset[i].Data_Offset);
                                                rtb.Read_LOD_Raw(ref map.io.In, i);
                                                break;
                                            case MapTypes.MPShared:
                                                ProgramSettings.MP_Shared_IO.In.SeekTo(rtb.LOD_Raw_Data_Offset[i].Data_Offset);
                                                rtb.Read_LOD_Raw(ref ProgramSettings.MP_Shared_IO.In, i);
                                                break;
                                            case MapTypes.SPShared:
                                                ProgramSettings.SP_Shared_IO.In.SeekTo(rtb.LOD_Raw_Data_Offset[i].Data_Offset);
                                                rtb.Read_LOD_Raw(ref ProgramSettings.SP_Shared_IO.In, i);
                                                break;
                                            case MapTypes.MainMenu:
                                                ProgramSettings.Main_Menu_IO.In.SeekTo(rtb.LOD_Raw_Data_Offset[i].Data_Offset);
                                                rtb.Read_LOD_Raw(ref ProgramSettings.Main_Menu_IO.In, i);
                                                break;
                                        }
                                    }
                                }
                                break;
                            case BaseObjectType.TagBlock:
                                {
                                    // A plain nested block is only pushed here; its chunks are
                                    // read when it is popped.
                                    TagBlock child = (TagBlock)bo;
                                    tbstack.Push(child);
                                }
                                break;
                        }
                    }
                }
            }
        }

    }
}
