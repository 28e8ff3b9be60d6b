using System.Windows.Forms;
using core;
using core.H2;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Render;

namespace Model
{
	public class H2Model : Model
	{
		/// <summary>
		/// The mode tag's interface; every method casts chunk 0 of its header to mode, so that
		/// chunk must hold a mode block.
		/// </summary>
		private MetaInterface meta;
		public MetaInterface Model_Interface { get { return this.meta; } }
		public H2Model(MetaInterface modelinterface, Renderer renderer)
			: base(renderer)
		{
			this.meta = modelinterface;
			mode mode = (mode)this.meta.Header.GetChunk(0);
			foreach (mode.Part_Layout part in mode.Part.Chunks)
			{
				part.Visual_Raw.DecompileRawData();
			}
		}
		private int currentpart = -1;
		/// <summary>
		/// Callers must pass a region index and permutation index that exist in the tag; neither is
		/// range-checked here.
		/// </summary>
		public void DrawPermutation(int region_index, int permutation_index, Model.QualityLevel quality, Renderer renderer, ShadingMode shadingmode)
		{
			mode mode = (mode)this.meta.Header.GetChunk(0);
			mode.Region_Layout region = (mode.Region_Layout)mode.Regions.Chunks[region_index];
			mode.Region_Layout.Permutation_Layout permutation = (mode.Region_Layout.Permutation_Layout)region.Permutation.Chunks[permutation_index];
			int piecedrawn = 0;
			// Each quality level reads its own piece index from the permutation; a quality value
			// outside the six cases leaves piecedrawn at 0, so part 0 is drawn.
			switch (quality)
			{
				case Model.QualityLevel.High:
					piecedrawn = permutation.High_Piece__Index_.Value;
					break;
				case Model.QualityLevel.Highest:
					piecedrawn = permutation.Highest_Piece__Index_.Value;
					break;
				case Model.QualityLevel.Low:
					piecedrawn = permutation.Low_Piece__Index_.Value;
					break;
				case Model.QualityLevel.Lowest:
					piecedrawn = permutation.Lowest_Piece__Index_.Value;
					break;
				case Model.QualityLevel.Medium_High:
					piecedrawn = permutation.Medium_High_Piece__Index_.Value;
					break;
				case Model.QualityLevel.Medium_Low:
					piecedrawn = permutation.Medium_Low_Piece__Index_.Value;
					break;
			}
			// A piece index of -1 means the permutation has no piece at that quality, and nothing
			// is drawn.
			if (piecedrawn != -1)
			{
				DrawPart(piecedrawn, renderer, shadingmode);
			}
		}
		/// <summary>
		/// Sub-clusters are drawn with Shaded_WireFrame whatever shadingmode is passed.
		/// </summary>
		public void DrawPart(int part_index, Renderer renderer, ShadingMode shadingmode)
		{
			mode mode = (mode)this.meta.Header.GetChunk(0);
			// Chunk 0 of the bounding box supplies the X, Y, Z, U and V ranges that compressed
			// positions and texture coordinates are expanded into.
			mode.Bounding_Box_Layout meshboundingbox = (mode.Bounding_Box_Layout)mode.Bounding_Box.GetChunk(0);
			mode.Part_Layout part = (mode.Part_Layout)mode.Part.Chunks[part_index];
			mode.Part_Layout.Model_Visual_Raw_Header visraw = (mode.Part_Layout.Model_Visual_Raw_Header)part.Visual_Raw.Header;
			if(this.currentpart != 3001)
			{
				this.currentpart = part_index;
				GeometryBuffer buffer;
				short[] indices = new short[visraw.indices.ChunkCount];
				for (int index = 0; index < visraw.indices.ChunkCount; index++)
				{
					indices[index] = ((core.TagInterface.Raw_Tag_Block.Indice)visraw.indices.Chunks[index]).vertex_index.Value;
				}
				// Vertex_Count sizes the array, and each vertex declaration below fills one
				// attribute of it. Positions, normals and UVs with the same vertex_index therefore
				// merge into one HaloVertex, and every declaration's block must hold at least
				// Vertex_Count chunks.
				HaloVertex[] vertexes = new HaloVertex[part.Vertex_Count.Value];
				// The three counters rise together, giving a gray ramp for compressed-position
				// vertices: 20, 30 and so on up to 250. The next step, 260, exceeds 250 and resets
				// all three to 20, so the shade repeats every 24 vertices.
				int diffuse_counter = 20;
				int diffuse_counter2 = 20;
				int diffuse_counter3 = 20;
				foreach (core.TagInterface.TagBlockLayout vert in visraw.vertices.Chunks)
				{
					core.TagInterface.Raw_Tag_Block.Vertex_Declaration declaration = (core.TagInterface.Raw_Tag_Block.Vertex_Declaration)vert;
					switch((core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type)declaration.chunktype.Value)
					{
						// Type 1 carries uncompressed positions, which are copied as they are.
						case core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type.Vertex_Chunk_Type_1:
							for (int vertex_index = 0; vertex_index < part.Vertex_Count.Value; vertex_index++)
							{
								core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type_1 vertex = (core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type_1)declaration.Tag_Block.Chunks[vertex_index];
								vertexes[vertex_index].Position = new Vector3(vertex.translation.X, vertex.translation.Y, vertex.translation.Z);
							}
							break;
						case core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type.Vertex_Chunk_Type_2:
							for (int vertex_index = 0; vertex_index < part.Vertex_Count.Value; vertex_index++)
							{
								core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type_2 vertex = (core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type_2)declaration.Tag_Block.Chunks[vertex_index];
								// Type 2 positions are 16-bit values expanded across the bounding
								// box. With X bounds -2 to 2, an input of 0 gives (32768/65535)*4
								// - 2, about 0.00003.
								vertexes[vertex_index].Position = new Vector3(Model.DecompressVertice(vertex.translation_x.Value, meshboundingbox.X.Minimum_Bounds, meshboundingbox.X.Maximum_Bounds),
									Model.DecompressVertice(vertex.translation_y.Value, meshboundingbox.Y.Minimum_Bounds, meshboundingbox.Y.Maximum_Bounds),
									Model.DecompressVertice(vertex.translation_z.Value, meshboundingbox.Z.Minimum_Bounds, meshboundingbox.Z.Maximum_Bounds));
								vertexes[vertex_index].Specular = 1;
								vertexes[vertex_index].Diffuse = System.Drawing.Color.FromArgb(diffuse_counter, diffuse_counter2, diffuse_counter3).ToArgb();
								diffuse_counter += 10;
								diffuse_counter2 += 10;
								diffuse_counter3 += 10;
								if (diffuse_counter > 250)
								{
									diffuse_counter = 20;
									diffuse_counter2 = 20;
									diffuse_counter3 = 20;
								}
							}
							break;
						case core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type.Compressed_Normal:
							for (int vertex_index = 0; vertex_index < part.Vertex_Count.Value; vertex_index++)
							{
								core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Compressed_Normal vertex = (core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Compressed_Normal)declaration.Tag_Block.Chunks[vertex_index];
								// Each normal comes packed in one int and is unpacked by
								// Model.DecompressNormal.
								vertexes[vertex_index].Normal = Model.DecompressNormal(vertex.normal.Value);
							}
							break;
						case core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Vertex_Chunk_Type.Compressed_UV:
							for (int vertex_index = 0; vertex_index < part.Vertex_Count.Value; vertex_index++)
							{
								core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Compressed_UV vertex = (core.TagInterface.Raw_Tag_Block.Vertex_Declaration.Compressed_UV)declaration.Tag_Block.Chunks[vertex_index];
								// U and V use the same 16-bit expansion as positions, against the
								// bounding box's U and V ranges.
								vertexes[vertex_index].Tu0 = Model.DecompressVertice(vertex.u.Value, meshboundingbox.U.Minimum_Bounds, meshboundingbox.U.Maximum_Bounds);
								vertexes[vertex_index].Tv0 = Model.DecompressVertice(vertex.v.Value, meshboundingbox.V.Minimum_Bounds, meshboundingbox.V.Maximum_Bounds);
							}
							break;
					}
				}
				// The indexed constructor is used, so the draws below go through
				// DrawIndexedPrimitives.
				buffer = new GeometryBuffer(vertexes, indices, renderer);
				foreach (core.TagInterface.TagBlockLayout subcluster in visraw.sub_clusters.Chunks)
				{
					core.TagInterface.Raw_Tag_Block.Sub_Cluster subcl = (core.TagInterface.Raw_Tag_Block.Sub_Cluster)subcluster;
					// When the index count is three per face, the indices form a list; otherwise
					// they are taken as a strip. For example, 100 faces with 300 indices draw as a
					// list, while 100 faces with 102 indices draw as a strip.
					if ((part.Face_Count.Value * 3) != indices.Length)
					{
						//triangle strip
						buffer.DrawGeometry(ShadingMode.Shaded_WireFrame, subcl.face_start.Value, subcl.face_count.Value, PrimitiveType.TriangleStrip);
					}
					else
					{
						buffer.DrawGeometry(ShadingMode.Shaded_WireFrame, subcl.face_start.Value, subcl.face_count.Value, PrimitiveType.TriangleList);
					}

				}
				// The next call builds its own buffers, so this call's are released once drawn.
				buffer.Vertex_Buffer.Dispose();
				buffer.Index_Buffer.Dispose();
			}
		}
		
	}
}
