/*
 * Describes where the fields of the HaloCE structure BSP lie, as a tree of TagBlockLayout objects.
 * Each constructor calls Add in the order the fields sit in the data, and Padding covers bytes
 * that are skipped. Each TagBlock points at the shared Layout of the nested type that describes
 * one element of that block, so SBSP.Layout reaches every record down to the vertices. The same
 * declarations tagged Halo2 in core.H2 give 8-byte block references where these give 12, and most
 * of their indices are narrower.
 */
using core.TagInterface;
using static core.Map;

namespace core.H1
{
    /// <summary>
    /// The HaloCE structure BSP: the vehicle limits and the collision BSP. The 0xB0 bytes before the
    /// collision BSP block are kept as they are read; the rest of the tag is not read.
    /// </summary>
    public class SBSP : TagBlockLayout
    {
        /// <summary>
        /// The first four fields take 16 + 4 + 4 + 0x98 = 0xB0 bytes when each RealFloat is 4
        /// bytes, so the collision BSP reference follows at 0xB0; resizing any of them moves it.
        /// </summary>
        public Padding lightmaps = new Padding("Lightmaps", 16);
        public RealFloat vehicle_floor = new RealFloat("Vehicle Floor");
        public RealFloat vehicle_ceiling = new RealFloat("Vehicle Ceiling");
        public Padding pad1 = new Padding(0x98);
        /// <summary>
        /// The BSP summary gives 96 bytes for eight blocks, so a HaloCE block reference takes 12
        /// bytes; each element of this block is read with BSP.Layout.
        /// </summary>
        public TagBlock bsp = new TagBlock("Collision BSP", BSP.Layout, HaloVersionEnum.HaloCE);

        public SBSP()
        {
            // The order of the Add calls is the byte order, so swapping two calls reads each field
            // from the other's place.
            Add(lightmaps);
            Add(vehicle_floor);
            Add(vehicle_ceiling);
            Add(pad1);
            Add(bsp);
        }

        /// <summary>
        /// One instance per type, built when the class is first used; every TagBlock declared with
        /// SBSP.Layout gets this same object, so a change to it shows wherever it is used.
        /// </summary>
        public static readonly SBSP Layout = new SBSP();

        /// <summary>
        /// The collision BSP: eight blocks (96 bytes).
        /// </summary>
        public class BSP : TagBlockLayout
        {
            /// <summary>
            /// Eight 12-byte references make the 96 bytes, so the first is at offset 0 and the
            /// vertices' reference at 7 × 12 = 84.
            /// </summary>
            public TagBlock bsp_3d_nodes = new TagBlock("BSP 3D Nodes", BSP3DNode.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_planes = new TagBlock("Planes", BSP_Plane.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_leaves = new TagBlock("Leaves", Leaf.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_2d_references = new TagBlock("BSP 2D References", BSP_2D_Reference.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_2d_nodes = new TagBlock("BSP 2D Nodes", BSP_2D_Node.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_surfaces = new TagBlock("Surfaces", BSP_Surface.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_edges = new TagBlock("Edges", Edge.Layout, HaloVersionEnum.HaloCE);
            public TagBlock bsp_vertices = new TagBlock("Vertices", Vertice.Layout, HaloVersionEnum.HaloCE);

            public BSP()
            {
                Add(bsp_3d_nodes);
                Add(bsp_planes);
                Add(bsp_leaves);
                Add(bsp_2d_references);
                Add(bsp_2d_nodes);
                Add(bsp_surfaces);
                Add(bsp_edges);
                Add(bsp_vertices);
            }

            public static readonly BSP Layout = new BSP();

            /// <summary>
            /// 12 bytes: the plane index, then each 32-bit child as its low word, its third byte and
            /// its top byte (which holds the leaf flag).
            /// </summary>
            public class BSP3DNode : TagBlockLayout
            {
                /// <summary>
                /// A 4-byte plane index and two 4-byte children make the 12 bytes. Each child is
                /// read as its low word into a short, then one skipped byte, then the top byte into
                /// the _high field, so the third byte of every child is not read.
                /// </summary>
                public LongInteger plane_index = new LongInteger("Plane");
                public ShortInteger backchild = new ShortInteger("Back Child");
                /// <summary>
                /// Skips the child's third byte so that backchild_high lines up with its top byte.
                /// </summary>
                public Padding pad1 = new Padding(1);
                public ByteInteger backchild_high = new ByteInteger("Back Child High");
                public ShortInteger frontchild = new ShortInteger("Front Child");
                public Padding pad2 = new Padding(1);
                public ByteInteger frontchild_high = new ByteInteger("Front Child High");

                public BSP3DNode()
                {
                    Add(plane_index);
                    Add(backchild);
                    Add(pad1);
                    Add(backchild_high);
                    Add(frontchild);
                    Add(pad2);
                    Add(frontchild_high);
                }

                public static readonly BSP3DNode Layout = new BSP3DNode();
            }

            /// <summary>
            /// 16 bytes.
            /// </summary>
            public class BSP_Plane : TagBlockLayout
            {
                public RealPlane3D plane = new RealPlane3D("Plane");

                public BSP_Plane()
                {
                    Add(plane);
                }

                public static readonly BSP_Plane Layout = new BSP_Plane();
            }

            /// <summary>
            /// 8 bytes.
            /// </summary>
            public class Leaf : TagBlockLayout
            {
                /// <summary>
                /// 2 + 2 + 4 = 8 bytes: a 16-bit flags word, a 16-bit count and a 32-bit first
                /// index, against 1 + 1 + 2 bytes in the Halo2 leaf.
                /// </summary>
                public ShortInteger flags = new ShortInteger("Flags");
                public ShortInteger bsp2drefcount = new ShortInteger("BSP 2D Reference Count");
                public LongInteger bsp2drefindex = new LongInteger("First BSP 2D Reference");

                public Leaf()
                {
                    Add(flags);
                    Add(bsp2drefcount);
                    Add(bsp2drefindex);
                }

                public static readonly Leaf Layout = new Leaf();
            }

            /// <summary>
            /// 8 bytes.
            /// </summary>
            public class BSP_2D_Reference : TagBlockLayout
            {
                /// <summary>
                /// Two 32-bit indices, 4 + 4 = 8 bytes; the Halo2 record holds the same pair as
                /// shorts.
                /// </summary>
                public LongInteger plane_index = new LongInteger("Plane");
                public LongInteger bsp_2d_node_index = new LongInteger("BSP 2D Node");

                public BSP_2D_Reference()
                {
                    Add(plane_index);
                    Add(bsp_2d_node_index);
                }

                public static readonly BSP_2D_Reference Layout = new BSP_2D_Reference();
            }

            /// <summary>
            /// 20 bytes.
            /// </summary>
            public class BSP_2D_Node : TagBlockLayout
            {
                /// <summary>
                /// Taking the two 4-byte children from the 20 bytes leaves 12 bytes for the
                /// RealPlane2D.
                /// </summary>
                public RealPlane2D plane = new RealPlane2D("Plane");
                public LongInteger leftchild = new LongInteger("Left Child");
                public LongInteger rightchild = new LongInteger("Right Child");

                public BSP_2D_Node()
                {
                    Add(plane);
                    Add(leftchild);
                    Add(rightchild);
                }

                public static readonly BSP_2D_Node Layout = new BSP_2D_Node();
            }

            /// <summary>
            /// 12 bytes.
            /// </summary>
            public class BSP_Surface : TagBlockLayout
            {
                /// <summary>
                /// 4 + 4 + 1 + 1 + 2 = 12 bytes: the two single-byte fields share one 16-bit span
                /// ahead of the 16-bit material index.
                /// </summary>
                public LongInteger plane_index = new LongInteger("Plane");
                public LongInteger first_edge = new LongInteger("First Edge");
                public ByteInteger flags = new ByteInteger("Flags");
                public ByteInteger breakablesurface_index = new ByteInteger("Breakable Surface");
                public ShortInteger collision_material_index = new ShortInteger("Material");

                public BSP_Surface()
                {
                    Add(plane_index);
                    Add(first_edge);
                    Add(flags);
                    Add(breakablesurface_index);
                    Add(collision_material_index);
                }

                public static readonly BSP_Surface Layout = new BSP_Surface();
            }

            /// <summary>
            /// 24 bytes.
            /// </summary>
            public class Edge : TagBlockLayout
            {
                /// <summary>
                /// Six 32-bit indices, 6 × 4 = 24 bytes; the Halo2 edge keeps the same order with
                /// 16-bit fields.
                /// </summary>
                public LongInteger StartVertex = new LongInteger("Start Vertex");
                public LongInteger EndVertex = new LongInteger("End Vertex");
                public LongInteger ForwardEdge = new LongInteger("Forward Edge");
                public LongInteger ReverseEdge = new LongInteger("Reverse Edge");
                public LongInteger LeftSurface = new LongInteger("Left Surface");
                public LongInteger RightSurface = new LongInteger("Right Surface");

                public Edge()
                {
                    Add(StartVertex);
                    Add(EndVertex);
                    Add(ForwardEdge);
                    Add(ReverseEdge);
                    Add(LeftSurface);
                    Add(RightSurface);
                }

                public static readonly Edge Layout = new Edge();
            }

            /// <summary>
            /// 16 bytes.
            /// </summary>
            public class Vertice : TagBlockLayout
            {
                /// <summary>
                /// A 4-byte first edge after it leaves 16 − 4 = 12 bytes for the RealPoint3D.
                /// </summary>
                public RealPoint3D vertice = new RealPoint3D("Point");
                public LongInteger firstedge = new LongInteger("First Edge");

                public Vertice()
                {
                    Add(vertice);
                    Add(firstedge);
                }

                public static readonly Vertice Layout = new Vertice();
            }
        }
    }
}
