/*
 * Copies the collision BSP of the first structure BSP tag in an h1 map into the first structure
 * BSP tag of an h2 map, then writes the result back into the h2 map file. Both tags are read
 * through CompiledTagInterface. Each h2 collision block is resized to the h1 chunk count and
 * filled field by field, with 2D child and node indices narrowed to 16 bits. Blocks that outgrow
 * their old space are appended to the end of the file, and only then is the parent bsp chunk,
 * holding the counts and pointers, rewritten.
 */
using System;
using core;
using core.TagInterface;
using static core.IO.EndianIO;
using core.H2;

namespace core.H1.tagconverter
{
    public class BSPConvert
    {
        /// <summary>
        /// Only chunk 0 of each map's first sbsp tag, and chunk 0 of its bsp block, take part; any
        /// other BSP tags or bsp chunks are left as they are.
        /// </summary>
        public static void Convert(Map h1map, Map h2map)
        {
            // Building each interface reads the whole tag from its map, so both trees are in
            // memory before any h2 block is changed.
            CompiledTagInterface h1taginterface = new CompiledTagInterface(h1map.SBSP.sbsp[0].tagnumber, h1map);
            CompiledTagInterface h2taginterface = new CompiledTagInterface(h2map.SBSP.sbsp[0].tagnumber, h2map);
            SBSP h1sbsp = (SBSP)h1taginterface.Header.GetChunk(0);
            SBSP.BSP h1bsp = (SBSP.BSP)h1sbsp.bsp.GetChunk(0);
            core.H2.SBSP h2sbsp = (core.H2.SBSP)h2taginterface.Header.GetChunk(0);
            core.H2.SBSP.BSP h2bsp = (core.H2.SBSP.BSP)h2sbsp.bsp.GetChunk(0);

            // How many chunks each h2 block holds in the map: one that grows can't stay where it is.
            int[] h2counts = new int[h2bsp.Count];
            // The counts must be taken before any CreateChunks call below, since that changes
            // ChunkCount; the write loop compares against these to decide which blocks to move.
            for (int i = 0; i < h2bsp.Count; i++) h2counts[i] = ((TagBlock)h2bsp[i]).ChunkCount;

            // CreateChunks sizes the h2 block to the h1 count before GetChunk(i) is called; the
            // copies below pair h1 and h2 chunks index for index.
            h2bsp.bsp_3d_nodes.CreateChunks(h1bsp.bsp_3d_nodes.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_3d_nodes.ChunkCount; i++)
            {
                SBSP.BSP.BSP3DNode node = (SBSP.BSP.BSP3DNode)h1bsp.bsp_3d_nodes.GetChunk(i);
                core.H2.SBSP.BSP.BSP3DNode mnode = (core.H2.SBSP.BSP.BSP3DNode)h2bsp.bsp_3d_nodes.GetChunk(i);
                // Fields with an explicit cast are narrowed, so a value outside the 16- or 8-bit
                // range of the h2 field wraps instead of being clamped.
                mnode.plane_index.Value = (short)node.plane_index.Value;
                mnode.backchild.Value = node.backchild.Value;
                mnode.backchild_high.Value = node.backchild_high.Value;
                mnode.frontchild.Value = node.frontchild.Value;
                mnode.frontchild_high.Value = node.frontchild_high.Value;
            }

            h2bsp.bsp_planes.CreateChunks(h1bsp.bsp_planes.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_planes.ChunkCount; i++)
            {
                SBSP.BSP.BSP_Plane node = (SBSP.BSP.BSP_Plane)h1bsp.bsp_planes.GetChunk(i);
                core.H2.SBSP.BSP.BSP_Plane mnode = (core.H2.SBSP.BSP.BSP_Plane)h2bsp.bsp_planes.GetChunk(i);
                // The plane is cloned rather than shared, so later edits to the h2 tag cannot
                // change the h1 tag in memory; the chunk's field list takes the clone too.
                mnode[0] = mnode.plane = (RealPlane3D)node.plane.Clone();
            }

            h2bsp.bsp_leaves.CreateChunks(h1bsp.bsp_leaves.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_leaves.ChunkCount; i++)
            {
                SBSP.BSP.Leaf node = (SBSP.BSP.Leaf)h1bsp.bsp_leaves.GetChunk(i);
                core.H2.SBSP.BSP.Leaf mnode = (core.H2.SBSP.BSP.Leaf)h2bsp.bsp_leaves.GetChunk(i);
                mnode.flags.Value = (byte)node.flags.Value;
                mnode.bsp2drefcount.Value = (byte)node.bsp2drefcount.Value;
                mnode.bsp2drefindex.Value = (short)node.bsp2drefindex.Value;
            }

            h2bsp.bsp_2d_references.CreateChunks(h1bsp.bsp_2d_references.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_2d_references.ChunkCount; i++)
            {
                SBSP.BSP.BSP_2D_Reference node = (SBSP.BSP.BSP_2D_Reference)h1bsp.bsp_2d_references.GetChunk(i);
                core.H2.SBSP.BSP.BSP_2D_Reference mnode = (core.H2.SBSP.BSP.BSP_2D_Reference)h2bsp.bsp_2d_references.GetChunk(i);
                mnode.plane_index.Value = (short)node.plane_index.Value;

                // Cast to uint so the top-bit test and the masks work on the raw bits of the h1
                // index.
                uint bsp2d_node_index = (uint)node.bsp_2d_node_index.Value;
                // A set top bit is kept as a flag: the low 15 bits stay and the flag moves to bit
                // 15 of the 16-bit h2 field. For example 0x80000005 becomes 0x8005, stored as the
                // short -32763. An index without the flag is only truncated to 16 bits.
                if ((bsp2d_node_index & 0x80000000) != 0)
                {
                    bsp2d_node_index &= 0x7FFF;
                    bsp2d_node_index |= 0x8000;
                }

                mnode.bsp_2d_node_index.Value = (short)bsp2d_node_index;
            }

            h2bsp.bsp_2d_nodes.CreateChunks(h1bsp.bsp_2d_nodes.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_2d_nodes.ChunkCount; i++)
            {
                SBSP.BSP.BSP_2D_Node node = (SBSP.BSP.BSP_2D_Node)h1bsp.bsp_2d_nodes.GetChunk(i);
                core.H2.SBSP.BSP.BSP_2D_Node mnode = (core.H2.SBSP.BSP.BSP_2D_Node)h2bsp.bsp_2d_nodes.GetChunk(i);
                mnode.plane.CopyFrom(node.plane);
                uint left = (uint)node.leftchild.Value;
                // Left and right children go through the same flag conversion as the 2D reference
                // index above: a top bit set in the h1 value becomes bit 15, with the low 15 bits
                // kept.
                if ((left & 0x80000000) != 0) { left &= (0x7fff); left |= 0x8000; }
                uint right = (uint)node.rightchild.Value;
                if ((right & 0x80000000) != 0) { right &= (0x7fff); right |= 0x8000; }
                mnode.leftchild.Value = (short)left;
                mnode.rightchild.Value = (short)right;
            }

            h2bsp.bsp_surfaces.CreateChunks(h1bsp.bsp_surfaces.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_surfaces.ChunkCount; i++)
            {
                SBSP.BSP.BSP_Surface node = (SBSP.BSP.BSP_Surface)h1bsp.bsp_surfaces.GetChunk(i);
                core.H2.SBSP.BSP.BSP_Surface mnode = (core.H2.SBSP.BSP.BSP_Surface)h2bsp.bsp_surfaces.GetChunk(i);
                mnode.plane_index.Value = (short)node.plane_index.Value;
                mnode.first_edge.Value = (short)node.first_edge.Value;
                mnode.flags.Value = node.flags.Value;
                mnode.breakablesurface_index.Value = node.breakablesurface_index.Value;
                mnode.collision_material_index.Value = node.collision_material_index.Value;
            }

            h2bsp.bsp_edges.CreateChunks(h1bsp.bsp_edges.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_edges.ChunkCount; i++)
            {
                SBSP.BSP.Edge node = (SBSP.BSP.Edge)h1bsp.bsp_edges.GetChunk(i);
                core.H2.SBSP.BSP.Edge mnode = (core.H2.SBSP.BSP.Edge)h2bsp.bsp_edges.GetChunk(i);
                mnode.StartVertex.Value = (short)node.StartVertex.Value;
                mnode.EndVertex.Value = (short)node.EndVertex.Value;
                mnode.ForwardEdge.Value = (short)node.ForwardEdge.Value;
                mnode.ReverseEdge.Value = (short)node.ReverseEdge.Value;
                mnode.LeftSurface.Value = (short)node.LeftSurface.Value;
                mnode.RightSurface.Value = (short)node.RightSurface.Value;
            }

            h2bsp.bsp_vertices.CreateChunks(h1bsp.bsp_vertices.ChunkCount);
            for (int i = 0; i < h1bsp.bsp_vertices.ChunkCount; i++)
            {
                SBSP.BSP.Vertice node = (SBSP.BSP.Vertice)h1bsp.bsp_vertices.GetChunk(i);
                core.H2.SBSP.BSP.Vertice mnode = (core.H2.SBSP.BSP.Vertice)h2bsp.bsp_vertices.GetChunk(i);
                // The point gets the same clone-and-assign as the planes block; firstedge needs no
                // cast, so the two field types are compatible.
                mnode[0] = mnode.vertice = (RealPoint3D)node.vertice.Clone();
                mnode.firstedge.Value = node.firstedge.Value;
            }

            // The BSP blocks are written in place, each at its own offset in the h2 map; a block
            // that grew (or was empty) goes to the end of the map file, and its pointer with it.
            // Then the h1sbsp block's chunk, with the new counts and pointers, and the map's size.
            h2map.io.Open();
            // Runs over the same entries as the count snapshot, so h2counts[i] belongs to block i.
            for (int i = 0; i < h2bsp.Count; i++)
            {
                TagBlock block = (TagBlock)h2bsp[i];
                // Only growth moves a block: a block with the same or fewer chunks is rewritten at
                // its old offset. A block that was empty and now has chunks always takes this
                // branch.
                if (block.ChunkCount > h2counts[i])
                {
                    // The new location is the current end of the file, so the chunks are appended.
                    // The meta offset is the same position measured from the tag's start; for
                    // example, end 0x500000 with tag offset 0x480000 gives 0x80000.
                    block.Translation.Map_Translation_Offset = (int)h2map.io.Out.BaseStream.Length;
                    block.Translation.Meta_Translation_Offset = block.Translation.Map_Translation_Offset - h2taginterface.Offset;
                }
                h2map.io.Out.SeekTo(block.Translation.Map_Translation_Offset);
                block.WriteChunks(ref h2map.io.Out, h2taginterface.MetaMagic, h2taginterface.Offset, h2taginterface.Mode);
            }
            // The parent bsp chunk is written after every block, so it carries each block's new
            // chunk count and any moved offset; writing it first would store the old pointers.
            h2map.io.Out.SeekTo(h2sbsp.bsp.Translation.Map_Translation_Offset);
            h2sbsp.bsp.WriteChunks(ref h2map.io.Out, h2taginterface.MetaMagic, h2taginterface.Offset, h2taginterface.Mode);
            // The length is read after all appends, so the int written at file offset 8 covers the
            // moved blocks.
            h2map.io.Out.SeekTo(8);
            h2map.io.Out.Write((int)h2map.io.Out.BaseStream.Length);

            // The h1 values go into the h2 tag's own vehicle limits, at their h2 offsets.
            h2sbsp.vehicle_ceiling.Value = h1sbsp.vehicle_ceiling.Value;
            // The vehicle limits are written straight to their own offsets rather than through the
            // bsp chunk write. These in-place writes come after the length is stored and do not
            // extend the file.
            h2sbsp.vehicle_floor.Value = h1sbsp.vehicle_floor.Value;
            h2sbsp.vehicle_ceiling.SeekToObjectMapOffset(ref h2map.io.Out);
            h2sbsp.vehicle_ceiling.Write(ref h2map.io.Out);
            h2sbsp.vehicle_floor.SeekToObjectMapOffset(ref h2map.io.Out);
            h2sbsp.vehicle_floor.Write(ref h2map.io.Out);

            h2map.io.Close();
        }
    }
}
