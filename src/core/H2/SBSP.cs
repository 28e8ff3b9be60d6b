/*
 * Describes where the fields of the Halo2 structure BSP lie, counted from the start of its BSP
 * block and not from the start of the tag. Each constructor adds fields in data order, Padding
 * covers skipped bytes, and each TagBlock points at the shared Layout of a nested type, so
 * SBSP.Layout reaches every record of the collision BSP. The nested records match the HaloCE ones
 * name for name, but every block reference here takes 8 bytes and most indices are 16-bit shorts,
 * so most records are smaller.
 */
using core.TagInterface;
using static core.Map;

namespace core.H2
{
    /// <summary>
    /// The Halo2 structure BSP, from the start of its BSP block: the block's 0x10-byte header, then
    /// the collision BSP and the vehicle limits. The header and the 0x14 bytes before the collision
    /// BSP block are kept as they are read; the rest of the tag is not read.
    /// </summary>
    public class SBSP : TagBlockLayout
    {
        /// <summary>
        /// 0x10 + 0x14 = 0x24, so the collision BSP reference starts 0x24 bytes into the BSP block;
        /// after its 8 bytes the floor lies at 0x2C and the ceiling at 0x30.
        /// </summary>
        public Padding bsp_header = new Padding("BSP Header", 0x10);
        public Padding pad1 = new Padding(0x14);
        public TagBlock bsp = new TagBlock("Collision BSP", BSP.Layout, HaloVersionEnum.Halo2);
        /// <summary>
        /// The vehicle limits come after the collision BSP here and before it in the HaloCE layout,
        /// so the two SBSP types differ in field order as well as in sizes.
        /// </summary>
        public RealFloat vehicle_floor = new RealFloat("Vehicle Floor");
        public RealFloat vehicle_ceiling = new RealFloat("Vehicle Ceiling");

        public SBSP()
        {
            Add(bsp_header);
            Add(pad1);
            Add(bsp);
            Add(vehicle_floor);
            Add(vehicle_ceiling);
        }

        /// <summary>
        /// One shared instance per type, built on first use; every TagBlock declared with it gets
        /// this same object.
        /// </summary>
        public static readonly SBSP Layout = new SBSP();

        /// <summary>
        /// The collision BSP: eight blocks (64 bytes).
        /// </summary>
        public class BSP : TagBlockLayout
        {
            /// <summary>
            /// Eight 8-byte references make the 64 bytes, so the vertices' reference sits at 7 × 8
            /// = 56.
            /// </summary>
            public TagBlock bsp_3d_nodes = new TagBlock("BSP 3D Nodes", BSP3DNode.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_planes = new TagBlock("Planes", BSP_Plane.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_leaves = new TagBlock("Leaves", Leaf.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_2d_references = new TagBlock("BSP 2D References", BSP_2D_Reference.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_2d_nodes = new TagBlock("BSP 2D Nodes", BSP_2D_Node.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_surfaces = new TagBlock("Surfaces", BSP_Surface.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_edges = new TagBlock("Edges", Edge.Layout, HaloVersionEnum.Halo2);
            public TagBlock bsp_vertices = new TagBlock("Vertices", Vertice.Layout, HaloVersionEnum.Halo2);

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
            /// 8 bytes: the plane index, then each child as a low word and a high byte.
            /// </summary>
            public class BSP3DNode : TagBlockLayout
            {
                /// <summary>
                /// 2 + (2 + 1) + (2 + 1) = 8 bytes: a short plane index, then each child as a short
                /// followed at once by its high byte, so a child spans three bytes against four in
                /// the HaloCE node.
                /// </summary>
                public ShortInteger plane_index = new ShortInteger("Plane");
                public ShortInteger backchild = new ShortInteger("Back Child");
                /// <summary>
                /// No padding comes before this byte, unlike in the HaloCE node, so frontchild
                /// starts at offset 5.
                /// </summary>
                public ByteInteger backchild_high = new ByteInteger("Back Child High");
                public ShortInteger frontchild = new ShortInteger("Front Child");
                public ByteInteger frontchild_high = new ByteInteger("Front Child High");

                public BSP3DNode()
                {
                    Add(plane_index);
                    Add(backchild);
                    Add(backchild_high);
                    Add(frontchild);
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
            /// 4 bytes.
            /// </summary>
            public class Leaf : TagBlockLayout
            {
                /// <summary>
                /// 1 + 1 + 2 = 4 bytes; each field is half the width of its HaloCE counterpart.
                /// </summary>
                public ByteInteger flags = new ByteInteger("Flags");
                public ByteInteger bsp2drefcount = new ByteInteger("BSP 2D Reference Count");
                public ShortInteger bsp2drefindex = new ShortInteger("First BSP 2D Reference");

                public Leaf()
                {
                    Add(flags);
                    Add(bsp2drefcount);
                    Add(bsp2drefindex);
                }

                public static readonly Leaf Layout = new Leaf();
            }

            /// <summary>
            /// 4 bytes.
            /// </summary>
            public class BSP_2D_Reference : TagBlockLayout
            {
                /// <summary>
                /// 2 + 2 = 4 bytes, the HaloCE pair narrowed to shorts.
                /// </summary>
                public ShortInteger plane_index = new ShortInteger("Plane");
                public ShortInteger bsp_2d_node_index = new ShortInteger("BSP 2D Node");

                public BSP_2D_Reference()
                {
                    Add(plane_index);
                    Add(bsp_2d_node_index);
                }

                public static readonly BSP_2D_Reference Layout = new BSP_2D_Reference();
            }

            /// <summary>
            /// 16 bytes.
            /// </summary>
            public class BSP_2D_Node : TagBlockLayout
            {
                /// <summary>
                /// 12 bytes of plane plus two 2-byte children make 16, four fewer than the HaloCE
                /// node with its 32-bit children.
                /// </summary>
                public RealPlane2D plane = new RealPlane2D("Plane");
                public ShortInteger leftchild = new ShortInteger("Left Child");
                public ShortInteger rightchild = new ShortInteger("Right Child");

                public BSP_2D_Node()
                {
                    Add(plane);
                    Add(leftchild);
                    Add(rightchild);
                }

                public static readonly BSP_2D_Node Layout = new BSP_2D_Node();
            }

            /// <summary>
            /// 8 bytes.
            /// </summary>
            public class BSP_Surface : TagBlockLayout
            {
                /// <summary>
                /// 2 + 2 + 1 + 1 + 2 = 8 bytes, in HaloCE order but with the plane and first edge
                /// narrowed to shorts.
                /// </summary>
                public ShortInteger plane_index = new ShortInteger("Plane");
                public ShortInteger first_edge = new ShortInteger("First Edge");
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
            /// 12 bytes.
            /// </summary>
            public class Edge : TagBlockLayout
            {
                /// <summary>
                /// Six 16-bit indices, 6 × 2 = 12 bytes.
                /// </summary>
                public ShortInteger StartVertex = new ShortInteger("Start Vertex");
                public ShortInteger EndVertex = new ShortInteger("End Vertex");
                public ShortInteger ForwardEdge = new ShortInteger("Forward Edge");
                public ShortInteger ReverseEdge = new ShortInteger("Reverse Edge");
                public ShortInteger LeftSurface = new ShortInteger("Left Surface");
                public ShortInteger RightSurface = new ShortInteger("Right Surface");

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
                public RealPoint3D vertice = new RealPoint3D("Point");
                /// <summary>
                /// Stays 32-bit although the other Halo2 indices are shorts, which keeps the record
                /// at 12 + 4 = 16 bytes, the same as in HaloCE.
                /// </summary>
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
