/*
 * Describes where the fields of the Halo2 render model lie, down to the header inside the raw
 * geometry of each part. The constructors add fields in data order, with Padding over skipped
 * bytes. Each TagBlock, and the Raw_Tag_Block, points at the shared Layout of a nested type that
 * describes one element, so mode.Layout reaches the bounds, the regions with their permutations,
 * and the parts with their raw header.
 */
using core.TagInterface;
using static core.Map;

namespace core.H2
{
    /// <summary>
    /// The Halo2 render model: its compression bounds, regions and parts (sections). What the
    /// viewer doesn't use is kept as it is read; the header is 0xB8 bytes.
    /// </summary>
    public class mode : TagBlockLayout
    {
        /// <summary>
        /// With a 4-byte StringID, the name and 12 skipped bytes put the three 8-byte block
        /// references at 0x10, 0x18 and 0x20; then 0x28 + 0x90 = 0xB8, the header size.
        /// </summary>
        public StringID Name = new StringID("Name");
        public Padding pad1 = new Padding(12);
        public TagBlock Bounding_Box = new TagBlock("Bounding Box", Bounding_Box_Layout.Layout, HaloVersionEnum.Halo2);
        public TagBlock Regions = new TagBlock("Regions", Region_Layout.Layout, HaloVersionEnum.Halo2);
        public TagBlock Part = new TagBlock("Part", Part_Layout.Layout, HaloVersionEnum.Halo2);
        public Padding pad2 = new Padding(0x90);

        public mode()
        {
            Add(Name);
            Add(pad1);
            Add(Bounding_Box);
            Add(Regions);
            Add(Part);
            Add(pad2);
        }

        /// <summary>
        /// One shared instance per type, built on first use; every TagBlock declared with it gets
        /// this same object.
        /// </summary>
        public static readonly mode Layout = new mode();

        /// <summary>
        /// The bounds that compressed positions (X, Y, Z) and texture coordinates (U, V) scale
        /// into; 56 bytes taken.
        /// </summary>
        public class Bounding_Box_Layout : TagBlockLayout
        {
            /// <summary>
            /// Five RealBounds take 56 − 16 = 40 bytes, 8 each.
            /// </summary>
            public RealBounds X = new RealBounds("X");
            public RealBounds Y = new RealBounds("Y");
            public RealBounds Z = new RealBounds("Z");
            public RealBounds U = new RealBounds("U");
            public RealBounds V = new RealBounds("V");
            public Padding pad1 = new Padding(16);

            public Bounding_Box_Layout()
            {
                Add(X);
                Add(Y);
                Add(Z);
                Add(U);
                Add(V);
                Add(pad1);
            }

            public static readonly Bounding_Box_Layout Layout = new Bounding_Box_Layout();
        }

        /// <summary>
        /// 16 bytes.
        /// </summary>
        public class Region_Layout : TagBlockLayout
        {
            /// <summary>
            /// 4 + 4 + 8 = 16 bytes; the 4 bytes after the name are skipped.
            /// </summary>
            public StringID Name = new StringID("Name");
            public Padding pad1 = new Padding(4);
            public TagBlock Permutation = new TagBlock("Permutation", Permutation_Layout.Layout, HaloVersionEnum.Halo2);

            public Region_Layout()
            {
                Add(Name);
                Add(pad1);
                Add(Permutation);
            }

            public static readonly Region_Layout Layout = new Region_Layout();

            /// <summary>
            /// 16 bytes: the name, then the part drawn at each quality level, Lowest to Highest.
            /// </summary>
            public class Permutation_Layout : TagBlockLayout
            {
                public StringID Name = new StringID("Name");
                /// <summary>
                /// Six 2-byte indices after the 4-byte name make the 16 bytes.
                /// </summary>
                public ShortInteger Lowest_Piece__Index_ = new ShortInteger("Lowest Piece (Index)");
                public ShortInteger Low_Piece__Index_ = new ShortInteger("Low Piece (Index)");
                public ShortInteger Medium_Low_Piece__Index_ = new ShortInteger("Medium Low Piece (Index)");
                public ShortInteger Medium_High_Piece__Index_ = new ShortInteger("Medium High Piece (Index)");
                public ShortInteger High_Piece__Index_ = new ShortInteger("High Piece (Index)");
                public ShortInteger Highest_Piece__Index_ = new ShortInteger("Highest Piece (Index)");

                public Permutation_Layout()
                {
                    Add(Name);
                    Add(Lowest_Piece__Index_);
                    Add(Low_Piece__Index_);
                    Add(Medium_Low_Piece__Index_);
                    Add(Medium_High_Piece__Index_);
                    Add(High_Piece__Index_);
                    Add(Highest_Piece__Index_);
                }

                public static readonly Permutation_Layout Layout = new Permutation_Layout();
            }
        }

        /// <summary>
        /// 0x5C bytes: the counts, then the raw geometry at 0x38.
        /// </summary>
        public class Part_Layout : TagBlockLayout
        {
            /// <summary>
            /// 4 + 2 + 2 + 0x30 = 0x38, where the raw block starts; 0x5C − 0x38 leaves 0x24 bytes
            /// for the Raw_Tag_Block.
            /// </summary>
            public Padding pad1 = new Padding(4);
            public ShortInteger Vertex_Count = new ShortInteger("Vertex Count");
            public ShortInteger Face_Count = new ShortInteger("Face Count");
            public Padding pad2 = new Padding(0x30);
            /// <summary>
            /// Takes a raw data type and the layout of the raw data's header, so the elements of
            /// that header are read through Model_Visual_Raw_Header.Layout.
            /// </summary>
            public Raw_Tag_Block Visual_Raw = new Raw_Tag_Block("Visual Raw", HaloVersionEnum.Halo2, Data.RawDataTypes.H2_mode1, Model_Visual_Raw_Header.Layout);

            public Part_Layout()
            {
                Add(pad1);
                Add(Vertex_Count);
                Add(Face_Count);
                Add(pad2);
                Add(Visual_Raw);
            }

            public static readonly Part_Layout Layout = new Part_Layout();

            /// <summary>
            /// The raw header: each block (count, offset) at the offset Raw_Tag_Block.ChunkType
            /// names.
            /// </summary>
            public class Model_Visual_Raw_Header : TagBlockLayout
            {
                /// <summary>
                /// The field order and the padding fix where each block sits in the raw header;
                /// moving or resizing a field shifts every later one.
                /// </summary>
                public TagBlock sub_clusters = new TagBlock("Sub Clusters", Raw_Tag_Block.Sub_Cluster.Layout, HaloVersionEnum.Halo2);
                public TagBlock sub_cluster_data = new TagBlock("Sub Cluster Data", Raw_Tag_Block.Sub_Cluster_Data.Layout, HaloVersionEnum.Halo2);
                /// <summary>
                /// Skips 0x10 bytes between the sub cluster data and the indices.
                /// </summary>
                public Padding pad1 = new Padding(0x10);
                public TagBlock indices = new TagBlock("Indices", Raw_Tag_Block.Indice.Layout, HaloVersionEnum.Halo2);
                public TagBlock bvh = new TagBlock("BVH", Raw_Tag_Block.BVH.Layout, HaloVersionEnum.Halo2);
                public TagBlock mesh_bvh_order = new TagBlock("Mesh BVH Order", Raw_Tag_Block.Mesh_BVH_Order.Layout, HaloVersionEnum.Halo2);
                public TagBlock vertices = new TagBlock("Vertices", Raw_Tag_Block.Vertex_Declaration.Layout, HaloVersionEnum.Halo2);
                public Padding pad2 = new Padding(4);
                public TagBlock unknown_1 = new TagBlock("Unknown 1", Raw_Tag_Block.Unknown_1.Layout, HaloVersionEnum.Halo2);
                public Padding pad3 = new Padding(8);
                public TagBlock unknown_2 = new TagBlock("Unknown 2", Raw_Tag_Block.Unknown_2.Layout, HaloVersionEnum.Halo2);
                public TagBlock unknown_3 = new TagBlock("Unknown 3", Raw_Tag_Block.Unknown_3.Layout, HaloVersionEnum.Halo2);
                /// <summary>
                /// Uses the same element layout as bvh, so its entries are read as BVH records.
                /// </summary>
                public TagBlock bytes = new TagBlock("Bytes", Raw_Tag_Block.BVH.Layout, HaloVersionEnum.Halo2);

                public Model_Visual_Raw_Header()
                {
                    Add(sub_clusters);
                    Add(sub_cluster_data);
                    Add(pad1);
                    Add(indices);
                    Add(bvh);
                    Add(mesh_bvh_order);
                    Add(vertices);
                    Add(pad2);
                    Add(unknown_1);
                    Add(pad3);
                    Add(unknown_2);
                    Add(unknown_3);
                    Add(bytes);
                }

                /// <summary>
                /// One shared instance, built on first use, that the Visual_Raw field of every part
                /// refers to.
                /// </summary>
                public static readonly Model_Visual_Raw_Header Layout = new Model_Visual_Raw_Header();
            }
        }
    }
}
