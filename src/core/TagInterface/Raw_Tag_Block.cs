using System;
using System.ComponentModel;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    /// <summary>
    /// ExpandableObjectConverter lets a PropertyGrid expand an instance into its public properties
    /// instead of showing it as one value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Raw_Tag_Block : Data
    {
        #region Varients

        public class Rsrc_Block : TagBlockLayout
        {
            /// <summary>
            /// Shared instance passed as the layout of resourceblock in the constructor.
            /// </summary>
            public static readonly Rsrc_Block Layout = new Rsrc_Block();

            public core.TagInterface.Enumerator child_type = new core.TagInterface.Enumerator("Child Type", core.TagInterface.Enumerator.EnumeratorIndexType.Byte);
            public ByteInteger unknown = new ByteInteger("Unknown");
            public core.TagInterface.Enumerator chunk_type = new core.TagInterface.Enumerator("Chunk Type", core.TagInterface.Enumerator.EnumeratorIndexType.Word);
            public core.TagInterface.Enumerator chunk_type2 = new core.TagInterface.Enumerator("Chunk Type", core.TagInterface.Enumerator.EnumeratorIndexType.Word);
            public ShortInteger chunk_size = new ShortInteger("Chunk Size");
            public LongInteger block_size = new LongInteger("Block Size");
            public LongInteger block_offset = new LongInteger("Block Offset");

            /// <summary>
            /// Fields are registered in this order, so keep the Add calls in step with the byte
            /// order of an entry.
            /// </summary>
            public Rsrc_Block()
            {
                Add(child_type);
                Add(unknown);
                Add(chunk_type);
                Add(chunk_type2);
                Add(chunk_size);
                Add(block_size);
                Add(block_offset);
            }
        }

        /// <summary>
        /// Opaque 68-byte record held only as padding, so its bytes are carried but never
        /// interpreted.
        /// </summary>
        public class Unknown_1 : TagBlockLayout
        {
            public static readonly Unknown_1 Layout = new Unknown_1();

            public Padding pad2 = new Padding(68);

            public Unknown_1()
            {
                Add(pad2);
            }
        }

        /// <summary>
        /// Opaque 4-byte record held as padding.
        /// </summary>
        public class Unknown_2 : TagBlockLayout
        {
            public static readonly Unknown_2 Layout = new Unknown_2();

            public Padding pad2 = new Padding(4);

            public Unknown_2()
            {
                Add(pad2);
            }
        }

        /// <summary>
        /// Opaque 2-byte record held as padding.
        /// </summary>
        public class Unknown_3 : TagBlockLayout
        {
            public static readonly Unknown_3 Layout = new Unknown_3();

            public Padding pad2 = new Padding(2);

            public Unknown_3()
            {
                Add(pad2);
            }
        }

        /// <summary>
        /// Record with face and leaf index ranges followed by position and bounds data.
        /// </summary>
        public class Sub_Cluster : TagBlockLayout
        {
            public static readonly Sub_Cluster Layout = new Sub_Cluster();

            public ShortInteger constant1 = new ShortInteger("Constant");
            public ShortInteger constant2 = new ShortInteger("Constant");
            public ShortInteger starting_leaf_number = new ShortInteger("Starting Leaf Number #");
            public ShortInteger face_start = new ShortInteger("Face Start");
            public ShortInteger face_count = new ShortInteger("Face Count");
            public ShortInteger leaf_start = new ShortInteger("Leaf Start");
            public ShortInteger leaf_count = new ShortInteger("Leaf Count");
            /// <summary>
            /// Seven shorts take 14 bytes, so these 2 bytes bring centroid to offset 16.
            /// </summary>
            public Padding pad1 = new Padding(2);
            public RealPoint3D centroid = new RealPoint3D("Centroid");
            public Padding pad2 = new Padding(16);
            public RealFloat bounding_radius = new RealFloat("Bounding Radius");
            public RealBounds world_bounds_x = new RealBounds("World Bounds X");
            public RealBounds world_bounds_y = new RealBounds("World Bounds Y");
            public RealBounds world_bounds_z = new RealBounds("World Bounds Z");

            public Sub_Cluster()
            {
                Add(constant1);
                Add(constant2);
                Add(starting_leaf_number);
                Add(face_start);
                Add(face_count);
                Add(leaf_start);
                Add(leaf_count);
                Add(pad1);
                Add(centroid);
                Add(pad2);
                Add(bounding_radius);
                Add(world_bounds_x);
                Add(world_bounds_y);
                Add(world_bounds_z);
            }
        }

        /// <summary>
        /// Four shorts per chunk: a start index, a count, a field named null and a sub-cluster
        /// index.
        /// </summary>
        public class Sub_Cluster_Data : TagBlockLayout
        {
            public static readonly Sub_Cluster_Data Layout = new Sub_Cluster_Data();

            public ShortInteger start_index = new ShortInteger("start_index");
            public ShortInteger count = new ShortInteger("count");
            public ShortInteger nulled = new ShortInteger("null");
            public ShortInteger sub_cluster_index = new ShortInteger("Sub-Cluster Index");

            public Sub_Cluster_Data()
            {
                Add(start_index);
                Add(count);
                Add(nulled);
                Add(sub_cluster_index);
            }
        }

        /// <summary>
        /// One short per chunk, so a block of these is a plain list of vertex indices.
        /// </summary>
        public class Indice : TagBlockLayout
        {
            public static readonly Indice Layout = new Indice();

            public ShortInteger vertex_index = new ShortInteger("vertex_index");

            public Indice()
            {
                Add(vertex_index);
            }
        }

        public enum UnknownType : byte
        {
            Null = 0x00,
            BVH = 0x01,
            Vertex_Declaration_Child = 0x02
        }

        /// <summary>
        /// One byte per chunk.
        /// </summary>
        public class BVH : TagBlockLayout
        {
            public static readonly BVH Layout = new BVH();

            public ByteInteger unk1 = new ByteInteger("");

            public BVH()
            {
                Add(unk1);
            }
        }

        /// <summary>
        /// One short per chunk.
        /// </summary>
        public class Mesh_BVH_Order : TagBlockLayout
        {
            public static readonly Mesh_BVH_Order Layout = new Mesh_BVH_Order();

            public ShortInteger unk1 = new ShortInteger("");

            public Mesh_BVH_Order()
            {
                Add(unk1);
            }
        }

        public enum ChunkType : short
        {
            Indice = 0x20,
            Sub_Cluster = 0x00,
            Sub_Cluster_Data = 0x08,
            BVH = 0x28,
            Mesh_BVH_Order = 0x30,
            Vertex_Declaration_Element = 0x38,
            Unknown_1 = 0x44,
            Unknown_2 = 0x54,
            Unknown_3 = 0x5C,
            Byte = 0x64
        };

        /// <summary>
        /// Each declaration chunk is 32 bytes: a type byte, a size byte and 30 bytes of padding.
        /// The vertex stream it describes lives in a separate TagBlock built by SetUpTagBlock.
        /// tagblock is not added to the layout, so reading a declaration chunk does not fill it.
        /// </summary>
        public class Vertex_Declaration : TagBlockLayout
        {
            public static readonly Vertex_Declaration Layout = new Vertex_Declaration();

            /// <summary>
            /// SetUpTagBlock casts the byte in chunktype to this enum. Nine of the ten members have
            /// a case there; Unknown has none.
            /// </summary>
            public enum Vertex_Chunk_Type : short
            {
                Vertex_Chunk_Type_1 = 0x01,
                Vertex_Chunk_Type_2 = 0x02,
                Vertex_Chunk_Type_3 = 0x04,
                Vertex_Chunk_Type_6 = 0x06,
                Vertex_Chunk_Type_8 = 0x08,
                Uncompressed_UV = 0x18,
                Compressed_UV = 0x19,
                Compressed_Normal = 0x1B,
                Compressed_Lightmap_UV = 0x1F,
                Unknown = 0x30
            }

            #region Variant Blocks

            /// <summary>
            /// Stream layouts chosen by SetUpTagBlock; each chunk of a stream holds one vertex's
            /// value of that kind.
            /// </summary>
            public class Vertex_Chunk_Type_1 : TagBlockLayout
            {
                public static readonly Vertex_Chunk_Type_1 Layout = new Vertex_Chunk_Type_1();

                public RealPoint3D translation = new RealPoint3D("Translation");

                public Vertex_Chunk_Type_1()
                {
                    Add(translation);
                }
            }

            public class Vertex_Chunk_Type_2 : TagBlockLayout
            {
                public static readonly Vertex_Chunk_Type_2 Layout = new Vertex_Chunk_Type_2();

                public ShortInteger translation_x = new ShortInteger("x");
                public ShortInteger translation_y = new ShortInteger("y");
                public ShortInteger translation_z = new ShortInteger("z");

                public Vertex_Chunk_Type_2()
                {
                    Add(translation_x);
                    Add(translation_y);
                    Add(translation_z);
                }
            }

            public class Vertex_Chunk_Type_3 : TagBlockLayout
            {
                public static readonly Vertex_Chunk_Type_3 Layout = new Vertex_Chunk_Type_3();

                public ShortInteger translation_x = new ShortInteger("x");
                public ShortInteger translation_y = new ShortInteger("y");
                public ShortInteger translation_z = new ShortInteger("z");
                public ShortInteger bone = new ShortInteger("bone");

                public Vertex_Chunk_Type_3()
                {
                    Add(translation_x);
                    Add(translation_y);
                    Add(translation_z);
                    Add(bone);
                }
            }

            /// <summary>
            /// Same fields as Vertex_Chunk_Type_8; the two differ only in the type value that
            /// selects them.
            /// </summary>
            public class Vertex_Chunk_Type_6 : TagBlockLayout
            {
                public static readonly Vertex_Chunk_Type_6 Layout = new Vertex_Chunk_Type_6();

                public ShortInteger translation_x = new ShortInteger("x");
                public ShortInteger translation_y = new ShortInteger("y");
                public ShortInteger translation_z = new ShortInteger("z");
                public Padding unk = new Padding(6);

                public Vertex_Chunk_Type_6()
                {
                    Add(translation_x);
                    Add(translation_y);
                    Add(translation_z);
                    Add(unk);
                }
            }

            public class Vertex_Chunk_Type_8 : TagBlockLayout
            {
                public static readonly Vertex_Chunk_Type_8 Layout = new Vertex_Chunk_Type_8();

                public ShortInteger translation_x = new ShortInteger("x");
                public ShortInteger translation_y = new ShortInteger("y");
                public ShortInteger translation_z = new ShortInteger("z");
                public Padding unk = new Padding(6);

                public Vertex_Chunk_Type_8()
                {
                    Add(translation_x);
                    Add(translation_y);
                    Add(translation_z);
                    Add(unk);
                }
            }

            public class Uncompressed_UV : TagBlockLayout
            {
                public static readonly Uncompressed_UV Layout = new Uncompressed_UV();

                public RealFloat u = new RealFloat("x");
                public RealFloat v = new RealFloat("y");

                public Uncompressed_UV()
                {
                    Add(u);
                    Add(v);
                }
            }

            public class Compressed_UV : TagBlockLayout
            {
                public static readonly Compressed_UV Layout = new Compressed_UV();

                public ShortInteger u = new ShortInteger("u");
                public ShortInteger v = new ShortInteger("v");

                public Compressed_UV()
                {
                    Add(u);
                    Add(v);
                }
            }

            public class Compressed_Lightmap_UV : TagBlockLayout
            {
                public static readonly Compressed_Lightmap_UV Layout = new Compressed_Lightmap_UV();

                public ShortInteger u = new ShortInteger("u");
                public ShortInteger v = new ShortInteger("v");

                public Compressed_Lightmap_UV()
                {
                    Add(u);
                    Add(v);
                }
            }

            public class Compressed_Normal : TagBlockLayout
            {
                public static readonly Compressed_Normal Layout = new Compressed_Normal();

                public LongInteger normal = new LongInteger("x");
                public LongInteger binormal = new LongInteger("y");
                public LongInteger tangent = new LongInteger("z");

                public Compressed_Normal()
                {
                    Add(normal);
                    Add(binormal);
                    Add(tangent);
                }
            }

            #endregion

            /// <summary>
            /// Set only by SetUpTagBlock; it stays null until that method runs with a listed type.
            /// </summary>
            private TagBlock tagblock;

            public TagBlock Tag_Block
            {
                get { return tagblock; }
            }

            public core.TagInterface.Enumerator chunktype = new core.TagInterface.Enumerator("chunktype", core.TagInterface.Enumerator.EnumeratorIndexType.Byte);
            /// <summary>
            /// The stream's chunk count comes from the resource's byte size in SetUpTagBlock, not
            /// from this value.
            /// </summary>
            public ByteInteger chunksize = new ByteInteger("chunk size");
            public Padding nulled = new Padding(30);

            /// <summary>
            /// Declaration fields in byte order: type, size, then the 30-byte pad.
            /// </summary>
            public Vertex_Declaration()
            {
                Add(chunktype);
                Add(chunksize);
                Add(nulled);
            }

            /// <summary>
            /// Must run after the declaration chunk has been read, since it switches on
            /// chunktype.Value. The chunk count is totalchunksize / Chunk_Size in integer division.
            /// For a Compressed_UV layout whose Chunk_Size is 4, a 42-byte resource gives 10 chunks
            /// and the last 2 bytes are not covered. A type value with no case, Unknown included,
            /// leaves tagblock as it was.
            /// </summary>
            public void SetUpTagBlock(int totalchunksize)
            {
                Vertex_Chunk_Type type = (Vertex_Chunk_Type)chunktype.Value;

                switch (type)
                {
                    case Vertex_Chunk_Type.Vertex_Chunk_Type_1:
                        tagblock = new TagBlock("Vertex Chunk Type 1", Vertex_Chunk_Type_1.Layout, totalchunksize / Vertex_Chunk_Type_1.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Vertex_Chunk_Type_2:
                        tagblock = new TagBlock("Vertex Chunk Type 2", Vertex_Chunk_Type_2.Layout, totalchunksize / Vertex_Chunk_Type_2.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Vertex_Chunk_Type_3:
                        tagblock = new TagBlock("Vertex Chunk Type 3", Vertex_Chunk_Type_3.Layout, totalchunksize / Vertex_Chunk_Type_3.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Vertex_Chunk_Type_6:
                        tagblock = new TagBlock("Vertex Chunk Type 6", Vertex_Chunk_Type_6.Layout, totalchunksize / Vertex_Chunk_Type_6.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Vertex_Chunk_Type_8:
                        tagblock = new TagBlock("Vertex Chunk Type 8", Vertex_Chunk_Type_8.Layout, totalchunksize / Vertex_Chunk_Type_8.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Uncompressed_UV:
                        tagblock = new TagBlock("Uncompressed UV", Uncompressed_UV.Layout, totalchunksize / Uncompressed_UV.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Compressed_UV:
                        tagblock = new TagBlock("Compressed UV", Compressed_UV.Layout, totalchunksize / Compressed_UV.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Compressed_Normal:
                        tagblock = new TagBlock("Compressed Normal", Compressed_Normal.Layout, totalchunksize / Compressed_Normal.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                    case Vertex_Chunk_Type.Compressed_Lightmap_UV:
                        tagblock = new TagBlock("Compressed Lightmap UV", Compressed_Lightmap_UV.Layout, totalchunksize / Compressed_Lightmap_UV.Layout.Chunk_Size, Map.HaloVersionEnum.Halo2);
                        break;
                }
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Read from meta right after the resource table and written back at the same place.
        /// </summary>
        protected TagIdent tagident = new TagIdent("Tag Ident");
        /// <summary>
        /// unk1 to unk3 are read only so that Write can put the same values back.
        /// </summary>
        protected short unk1;
        protected short unk2;
        protected int unk3;

        protected TagBlock header;
        protected int header_Size;
        /// <summary>
        /// Stored after header_Size in meta; exposed and editable through Data_Size.
        /// </summary>
        protected int datasize;
        protected TagBlock resourceblock;

        /// <summary>
        /// Read first and written first in the meta record.
        /// </summary>
        protected RawDataOffset raw_offset;

        #endregion

        #region Properties

        public TagIdent Tag_Ident
        {
            get { return tagident; }
        }

        public TagBlockLayout Header
        {
            // Valid only when the constructor built header, that is for Halo 2 with one of the
            // listed raw types; otherwise header is null.
            get { return header.Chunks[0]; }
        }

        public int Header_Size
        {
            // Comes from the header block's ChunkSize, not from the header_Size value read in
            // Read.
            get { return header.ChunkSize; }
        }

        [Category("Values")]
        public int Data_Size
        {
            get { return datasize; }
            // Write stores whatever value this holds, so a change here goes straight into the meta
            // record.
            set { datasize = value; }
        }

        [TypeConverter(typeof(MetaInterface.BaseObjectConverter))]
        public TagBlock Resource_Block
        {
            get { return resourceblock; }
        }

        public Rsrc_Block GetResource(int index)
        {
            return (Rsrc_Block)resourceblock.Chunks[index];
        }

        [TypeConverter(typeof(MetaInterface.BaseObjectConverter))]
        public RawDataOffset Raw_Offset
        {
            get { return raw_offset; }
        }

        #endregion

        /// <summary>
        /// Only Halo 2 with one of the eleven listed raw types gets size 0x24, a header, a resource
        /// table and a raw offset. Every other combination leaves those three fields null. Clone,
        /// the Header properties and the raw-data methods all use them.
        /// </summary>
        public Raw_Tag_Block(string name, Map.HaloVersionEnum haloversion, RawDataTypes rawdatatype, TagBlockLayout layout)
            : base(name, haloversion, rawdatatype)
        {
            switch (haloversion)
            {
                case Map.HaloVersionEnum.Halo2:
                    switch (rawdatatype)
                    {
                        case Data.RawDataTypes.H2_mode1:
                        case Data.RawDataTypes.H2_mode2:
                        case Data.RawDataTypes.H2_weat:
                        case Data.RawDataTypes.H2_DECR:
                        case Data.RawDataTypes.H2_PRTM:
                        case Data.RawDataTypes.H2_ugh_coconuts:
                        case Data.RawDataTypes.H2_sbsp_visualmesh:
                        case Data.RawDataTypes.H2_sbsp_water:
                        case Data.RawDataTypes.H2_sbsp_scenery:
                        case Data.RawDataTypes.H2_sbsp_lightmap:
                        case Data.RawDataTypes.H2_sbsp_unknown1:
                            size = 0x24;
                            header = new TagBlock("Raw Header", layout, 1, haloversion);
                            resourceblock = new TagBlock("Resource_Block", Rsrc_Block.Layout, haloversion, 4);
                            raw_offset = new RawDataOffset("");
                            break;
                    }

                    break;
                default:
                    break;
            }

            // Set for every version and raw type, including those that got no header.
            type = BaseObjectType.Raw_Tag_Block;
        }

        /// <summary>
        /// Reads the meta record in a fixed order: raw offset, three ints (raw data size, header
        /// size, data size), the resource table, the tag ident, then two shorts and an int. Write
        /// emits the same order, so a change here has to be mirrored there. Other versions or raw
        /// types read nothing and leave the fields as they were.
        /// </summary>
        public void Read(ref EndianReader BR, int magic, int metaoffset, MetaInterface.InterfaceMode mode, ref Map map)
        {
            switch (HaloVersion)
            {
                case Map.HaloVersionEnum.Halo2:

                    switch (rawdatatype)
                    {
                        case Data.RawDataTypes.H2_mode1:
                        case Data.RawDataTypes.H2_mode2:
                        case Data.RawDataTypes.H2_weat:
                        case Data.RawDataTypes.H2_DECR:
                        case Data.RawDataTypes.H2_PRTM:
                        case Data.RawDataTypes.H2_ugh_coconuts:
                        case Data.RawDataTypes.H2_sbsp_visualmesh:
                        case Data.RawDataTypes.H2_sbsp_water:
                        case Data.RawDataTypes.H2_sbsp_scenery:
                        case Data.RawDataTypes.H2_sbsp_lightmap:
                        case Data.RawDataTypes.H2_sbsp_unknown1:

                            raw_offset.Read(ref BR);
                            rawdatasize = BR.ReadInt32();
                            header_Size = BR.ReadInt32();
                            datasize = BR.ReadInt32();

                            resourceblock.Read(ref BR, magic, map, mode);

                            tagident.Read(ref BR, mode, map);
                            unk1 = BR.ReadInt16();
                            unk2 = BR.ReadInt16();
                            unk3 = BR.ReadInt32();

                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches only on rawdatatype, not on HaloVersion. The field order matches Read's, and
        /// the unknown values go back exactly as read.
        /// </summary>
        public void Write(ref EndianWriter BW, int magic, int metaoffset, MetaInterface.InterfaceMode mode)
        {
            switch (rawdatatype)
            {
                case Data.RawDataTypes.H2_mode1:
                case Data.RawDataTypes.H2_mode2:
                case Data.RawDataTypes.H2_weat:
                case Data.RawDataTypes.H2_DECR:
                case Data.RawDataTypes.H2_PRTM:
                case Data.RawDataTypes.H2_ugh_coconuts:
                case Data.RawDataTypes.H2_sbsp_visualmesh:
                case Data.RawDataTypes.H2_sbsp_water:
                case Data.RawDataTypes.H2_sbsp_scenery:
                case Data.RawDataTypes.H2_sbsp_lightmap:
                case Data.RawDataTypes.H2_sbsp_unknown1:

                    raw_offset.Write(ref BW);
                    BW.Write(rawdatasize);
                    BW.Write(header_Size);
                    BW.Write(datasize);

                    resourceblock.Write(ref BW, magic, metaoffset);

                    tagident.Write(ref BW, mode);
                    BW.Write(unk1);
                    BW.Write(unk2);
                    BW.Write(unk3);

                    break;
            }
        }

        public override void Read_Raw(ref EndianReader BR)
        {
            ms = new System.IO.MemoryStream(Total_Raw_Data_Size);
            ms.Write(BR.ReadBytes(Total_Raw_Data_Size), 0, Total_Raw_Data_Size);
        }

        /// <summary>
        /// THIS IS VERY EXPERIMENTAL
        /// </summary>
        public void DecompileRawData()
        {
            int resourceindex = 0;

            // magic is 0 here, so every position below is a plain offset plus 8.
            int magic = 0;

            // Reads ms as little endian, the byte order CompileRawData writes.
            EndianReader ms_BR = new EndianReader(ms, core.IO.EndianType.LittleEndian);

            // Skips the first 8 bytes; CompileRawData writes exactly that much before the header,
            // a 4-byte marker and a zero int.
            ms_BR.BaseStream.Position = magic + 8;

            // The loop below relies on the chunk counts this read leaves in the header's tag block
            // fields.
            header.ReadChunks(ref ms_BR, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode, null, Map.HaloVersionEnum.Halo2);

            // Only tag block fields that hold at least one chunk use up a resource entry.
            // resourceindex therefore goes up once for each such block, so resource order has to
            // follow the order in which those fields appear in the header layout.
            foreach (BaseObject header_base in header.Chunks[0])
            {
                if (header_base.Type == BaseObjectType.TagBlock)
                {
                    if (((TagBlock)header_base).ChunkCount > 0)
                    {
                        // With header_Size 0x100 and a block_offset of 0x40, the block is read
                        // from 8 + 0x100 + 0x40 = 0x148.
                        ms_BR.BaseStream.Position = magic + 8 + header_Size + GetResource(resourceindex).block_offset.Value;
                        ((TagBlock)header_base).ReadChunks(ref ms_BR, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode, null, Map.HaloVersionEnum.Halo2);

                        // Example: the header has fields A (3 chunks), B, a vertex declaration
                        // with 2 chunks, C (0 chunks) and D (1 chunk). A uses entry 0, and B uses
                        // entry 1 with its streams in entries 2 and 3. C is skipped, and D uses
                        // entry 4.
                        if (((TagBlock)header_base).Layout is Vertex_Declaration)
                        {
                            // A vertex declaration block uses one resource of its own and then one
                            // more resource for each declaration chunk. That resource holds the
                            // vertex stream, so resourceindex goes up once per chunk here and once
                            // more after the loop.
                            foreach (Vertex_Declaration vd_chunk in ((TagBlock)header_base).Chunks)
                            {
                                // The stream for the current declaration chunk is the entry just
                                // after resourceindex, which the increment below moves forward.
                                ms_BR.BaseStream.Position = magic + 8 + header_Size + GetResource(resourceindex + 1).block_offset.Value;
                                // The stream's byte size must size tagblock before its chunks can
                                // be read.
                                vd_chunk.SetUpTagBlock(GetResource(resourceindex + 1).block_size.Value);
                                vd_chunk.Tag_Block.ReadChunks(ref ms_BR, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode, null, Map.HaloVersionEnum.Halo2);

                                resourceindex++;
                            }
                        }

                        resourceindex++;
                    }
                }
            }
        }

        /// <summary>
        /// THIS IS EVEN MORE EXPERIMENTAL.. LIKE INCOMPLETE ON SOME LEVELS
        /// </summary>
        public void CompileRawData()
        {
            // Starts ms from an empty stream, replacing whatever Read_Raw stored.
            ms = new System.IO.MemoryStream();
            EndianWriter ms_BW = new EndianWriter(ms, core.IO.EndianType.LittleEndian);

            int resourceindex = 0;

            ms_BW.BaseStream.Position = 0;
            String.WriteString(ref ms_BW, "hklb", 4);
            ms_BW.Write(0);

            header.WriteChunks(ref ms_BW, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode);

            foreach (BaseObject header_base in header.Chunks[0])
            {
                if (header_base.Type == BaseObjectType.TagBlock)
                {
                    if (((TagBlock)header_base).ChunkCount > 0)
                    {
                        Padding.Write(ref ms_BW, ms_BW.BaseStream.Position, 4);

                        String.WriteString(ref ms_BW, "crsr", 4);
                        ((TagBlock)header_base).WriteChunks(ref ms_BW, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode);

                        // Each vertex stream follows its declaration block, again behind its own
                        // marker, in chunk order.
                        if (((TagBlock)header_base).Layout is Vertex_Declaration)
                        {
                            foreach (Vertex_Declaration vd_chunk in ((TagBlock)header_base).Chunks)
                            {
                                String.WriteString(ref ms_BW, "crsr", 4);
                                vd_chunk.Tag_Block.WriteChunks(ref ms_BW, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode);

                                resourceindex++;
                            }
                        }

                        resourceindex++;
                    }
                }
            }

            // Closes the stream with a final 4-byte marker.
            String.WriteString(ref ms_BW, "fklb", 4);
        }

        /// <summary>
        /// Builds the clone with an empty layout and then replaces its header with a clone of this
        /// one's. ms is a reference, so both objects share one stream. header, resourceblock and
        /// raw_offset are cloned through their own Clone and must be non-null, which holds for the
        /// Halo 2 raw types the constructor handles.
        /// </summary>
        public override BaseObject Clone()
        {
            Raw_Tag_Block clone = new Raw_Tag_Block(name, HaloVersion, rawdatatype, new TagBlockLayout());
            clone.ms = this.ms;
            clone.rawdatasize = this.rawdatasize;

            clone.size = this.size;
            clone.unk1 = this.unk1;
            clone.unk2 = this.unk2;
            clone.unk3 = this.unk3;
            clone.tagident = this.tagident;
            clone.header = (TagBlock)this.header.Clone();
            clone.resourceblock = (TagBlock)this.resourceblock.Clone();
            clone.raw_offset = (RawDataOffset)this.raw_offset.Clone();
            clone.datasize = this.datasize;
            clone.header_Size = this.header_Size;

            // Offsets, name and type are copied through setters once the fields are in place.
            clone.SetMetaOffset(MetaOffset);
            clone.SetOffset(Offset);
            clone.SetMapOffset(MapOffset);
            clone.Name = Name;
            clone.SetType(Type);

            return clone;
        }
    }
}
