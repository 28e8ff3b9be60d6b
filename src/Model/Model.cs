/*
 * Provides the shared Direct3D plumbing for models: the HaloVertex layout, creation of vertex and
 * index buffers from it, and the packing and unpacking of normals and 16-bit coordinates. It also
 * defines a GeometryBuffer that owns one pair of buffers and issues draw calls. Subclasses such as
 * H2Model fill HaloVertex arrays, wrap them in a GeometryBuffer and call DrawGeometry, which sets
 * material, fill mode and texture on the renderer's device before drawing. One static
 * Generic_Materials instance supplies the materials for every buffer.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using core;

namespace Model
{
	public abstract class Model
	{
		public static Generic_Materials_Container Generic_Materials = new Generic_Materials_Container();
		/// <summary>
		/// Values run from 0 for Lowest to 5 for Highest; H2Model maps each one to a different
		/// piece index field of a permutation.
		/// </summary>
		public enum QualityLevel
		{
			Highest = 5,
			High = 4,
			Medium_High = 3,
			Medium_Low = 2,
			Low = 1,
			Lowest = 0,
		}
		public enum ShadingMode
		{
			WireFrame = 0,
			Shaded_WireFrame,
			Shaded,
			Textured,
			Textured_WireFrame,
		}
		/// <summary>
		/// Owns one vertex buffer and, when built with indices, one index buffer; the caller
		/// disposes them through Vertex_Buffer and Index_Buffer.
		/// </summary>
		public class GeometryBuffer
		{
			//the only way to return private stuff is to put properties up
			private Render.Renderer renderer;
			public Render.Renderer Render_Device { get { return renderer; } }
			private VertexBuffer vb;
			public VertexBuffer Vertex_Buffer { get { return vb; } }
			private int vertex_count;
			public int Vertex_Count { get { return vertex_count; } }
			private int indice_count;
			public int Indice_Count { get { return indice_count; } }
			private IndexBuffer ib;
			public IndexBuffer Index_Buffer { get { return ib; } }
			private Matrix matrix = Matrix.Identity;
			public Matrix Transformation_Matrix { get { return this.matrix; } set { this.matrix = value; } }
			private bool isindexed;
			public bool IsIndexed { get { return isindexed; } }
			public GeometryBuffer(HaloVertex[] vertexes, short[] indices, Render.Renderer renderer)
			{
				this.renderer = renderer;
				this.vb = Model.CreateVertexBuffer(vertexes, renderer);
				this.vertex_count = vertexes.Length;
				this.ib = Model.CreateIndexBuffer(indices, renderer);
				this.indice_count = indices.Length;
				this.isindexed = true;
			}
			/// <summary>
			/// Non-indexed form: ib stays null, indice_count stays 0 and isindexed stays false, so
			/// DrawTriangles uses DrawPrimitives.
			/// </summary>
			public GeometryBuffer(HaloVertex[] vertexes, Render.Renderer renderer)
			{
				this.renderer = renderer;
				this.vertex_count = vertexes.Length;
				this.vb = Model.CreateVertexBuffer(vertexes, renderer);
			}
			public void DrawGeometry(ShadingMode shadingstyle, int face_index, int face_count, PrimitiveType triangle_type)
			{
				//figures out drawwing mode
				switch(shadingstyle)
				{
					// Only Shaded_WireFrame is handled, and any other style draws nothing. This
					// case sets the red Default material, wireframe fill and no texture in stage 0
					// before drawing.
					case ShadingMode.Shaded_WireFrame:
						this.renderer.Render_Device.Material = Model.Generic_Materials.Default;
						this.renderer.Render_Device.RenderState.FillMode = FillMode.WireFrame;
						this.renderer.Render_Device.SetTexture(0, null);
						this.DrawTriangles(face_index, face_count, triangle_type);
						break;
				}
			}
			/// <summary>
			/// face_index is passed as the start position in the index buffer, or as the start
			/// vertex when not indexed, and face_count as the primitive count. For a triangle list,
			/// a face_count of 10 reads 30 indices; for a strip it reads 12.
			/// </summary>
			public void DrawTriangles(int face_index, int face_count, PrimitiveType triangle_type)
			{
				if(this.isindexed == true)
				{
					this.renderer.Render_Device.SetStreamSource(0, vb, 0);
					this.renderer.Render_Device.Indices = ib;
					this.renderer.Render_Device.VertexFormat = HaloVertex.FVF;
					// The base vertex and minimum index are 0, and the whole vertex buffer is
					// declared in range.
					this.renderer.Render_Device.DrawIndexedPrimitives(triangle_type, 0, 0, this.Vertex_Count, face_index, face_count);
				}
				else
				{
					this.renderer.Render_Device.SetStreamSource(0, vb, 0);
					this.renderer.Render_Device.DrawPrimitives(triangle_type, face_index, face_count);
				}
				
			}
		}
		/// <summary>
		/// Field order must match the order Direct3D expects for these FVF flags: position, normal,
		/// diffuse, specular, then one texture coordinate pair. Reordering fields or flags breaks
		/// how the vertex buffer is read.
		/// </summary>
		public struct HaloVertex
		{
			public Vector3 Position;
			public Vector3 Normal;
			public int Diffuse;
			public int Specular;
			public float Tu0; 
			public float Tv0;
			public static readonly VertexFormats FVF = VertexFormats.Position | VertexFormats.Normal | VertexFormats.Diffuse | VertexFormats.Specular |
                             VertexFormats.Texture1;
		}
		private Render.Renderer renderer;
		private List<GeometryBuffer> buffered_geometries = new List<GeometryBuffer>();
		public Model(Render.Renderer renderer)
		{
			this.renderer = renderer;
		}
		//NON_BLOCK BASED FUNCTIONS
		public static HaloVertex CreateVertex(Vector3 position, Vector3 normal, Vector2 uv)
		{
			HaloVertex v = new HaloVertex();
			v.Position = position;
			v.Normal = normal;
			v.Tu0 = uv.X;
			v.Tv0 = uv.Y;
			// Both overloads set Diffuse and Specular to 1 as packed colour ints.
			v.Diffuse = 1;
			v.Specular = 1;
			return v;
		}
		public static HaloVertex CreateVertex(Vector3 position)
		{
			HaloVertex v = new HaloVertex();
			v.Position = position;
			v.Diffuse = 1;
			v.Specular = 1;
			return v;
		}
		
		public static VertexBuffer CreateVertexBuffer(HaloVertex[] vertexes, Render.Renderer renderer)
		{
			// The buffer is sized to the array, write-only and managed. Locking with offset 0 and
			// size 0 locks the whole buffer, and the vertices are written in array order.
			VertexBuffer vb = new VertexBuffer(typeof(HaloVertex), vertexes.Length, renderer.Render_Device, Usage.WriteOnly, HaloVertex.FVF, Pool.Managed);
			GraphicsStream vertexgs = vb.Lock(0, 0, LockFlags.None);
			foreach (Model.HaloVertex vert in vertexes)
			{
				vertexgs.Write(vert);
			}
			vb.Unlock();
			return vb;
		}
		public static IndexBuffer CreateIndexBuffer(short[] indices, Render.Renderer renderer)
		{
			// The index buffer holds 16-bit indices, so every vertex index must fit in a short.
			IndexBuffer ib = new IndexBuffer(typeof(short), indices.Length, renderer.Render_Device, Usage.WriteOnly, Pool.Managed);
			ib.SetData(indices, 0, LockFlags.None);
			ib.Unlock();
			return ib;
		}
		
		
		//compression/decompression
		public static Vector3 DecompressNormal(int compressednormal)
		{
			Vector3 normal = new Vector3();
			// Bits 0-9 hold the X magnitude and bit 10 its sign, bits 11-20 hold Y and bit 21 its
			// sign, and bits 22-30 hold Z and bit 31 its sign. A set sign bit stores 1 minus the
			// magnitude, so the value is subtracted from 1 and negated. For example, X bits 511
			// with the sign set give -(1 - 511/1023), about -0.5005.
			int x = compressednormal & 0x3FF;
			float temp = (float)x / 0x3FF;
			int xsign = (compressednormal & 0x400) >> 10;
			if (xsign == 1)
			{
				temp = 1 - temp;
				temp = -temp;
			}
			normal.X = temp;
			int y = ((compressednormal >> 11) & 0x3FF);
			temp = (float)y / 0x3FF;
			int ysign = ((compressednormal >> 21) & 1);
			if (ysign == 1)
			{
				temp = 1 - temp;
				temp = -temp;
			}
			normal.Y = temp;
			int z = ((compressednormal >> 22) & 0x1FF);
			temp = (float)z / 0x1FF;
			int zsign = ((compressednormal >> 31) & 1);
			if (zsign == 1)
			{
				temp = 1 - temp;
				temp = -temp;
			}
			normal.Z = temp;
			return normal;
		}
		/// <summary>
		/// Works as the inverse of DecompressNormal. Convert.ToInt32 rounds half to even, so X =
		/// -0.5 gives 511.5, which rounds to 512; then 1023 - 512 = 511 with bit 10 set, which is
		/// 1535 and decodes to about -0.5005. A component magnitude above 1 overflows its field
		/// into the next one.
		/// </summary>
		public static int CompressNormal(Vector3 normal)
		{
			//X(11)Y(11)Z(10)
			//X
			bool xsign = false;
			if (normal.X < 0.0f)
			{
				xsign = true;
				normal.X = -normal.X;
			}
			float normalizationfactorx = normal.X * 1023;
			int normalizedx = Convert.ToInt32(normalizationfactorx);
			if (xsign == true)
			{
				normalizedx = 1023 - normalizedx;
				normalizedx = normalizedx | 1024;
			}
			//Y
			bool ysign = false;
			if (normal.Y < 0.0f)
			{
				ysign = true;
				normal.Y = -normal.Y;
			}
			float normalizationfactory = normal.Y * 1023;
			int normalizedy = Convert.ToInt32(normalizationfactory);
			if (ysign == true)
			{
				normalizedy = 1023 - normalizedy;
				normalizedy = normalizedy | 1024;
			}
			normalizedy = normalizedy << 11;
			//Z
			bool zsign = false;
			if (normal.Z < 0.0f)
			{
				zsign = true;
				normal.Z = -normal.Z;
			}
			float normalizationfactorz = normal.Z * 511;
			int normalizedz = Convert.ToInt32(normalizationfactorz);
			if (zsign == true)
			{
				normalizedz = 511 - normalizedz;
				normalizedz = normalizedz | 512;
			}
			normalizedz = normalizedz << 22;
			return normalizedz | normalizedy | normalizedx;
		}
		
		/// <summary>
		/// Maps a signed 16-bit value onto min..max using (input + 32768) / 65535 as the fraction,
		/// so -32768 gives min and 32767 gives max.
		/// </summary>
		public static float DecompressVertice(float input, float min, float max)
		{
			float normalfactor = (input + 32768) / 65535;
			float result = (normalfactor * (max - min)) + min;
			return result;
		}
		/// <summary>
		/// Works as the inverse of DecompressVertice, so min gives -32768 and max gives 32767; the
		/// float result is neither rounded nor clamped.
		/// </summary>
		public static float CompressVertice(float input, float min, float max)
		{
			float result = input - min;
			result /= (max - min);
			result *= 65535;
			result -= 32768;
			return result;
		}
		public class Generic_Materials_Container
		{
			public Material Default;
			public Material Outline;
			//define generic materials
			public Generic_Materials_Container()
			{
				//load generic materials here
				this.Default = new Material();
				// Default is red and Outline is black, for both diffuse and ambient colour.
				this.Default.Diffuse = System.Drawing.Color.Red;
				this.Default.Ambient = System.Drawing.Color.Red;
				this.Outline = new Material();
				this.Outline.Diffuse = System.Drawing.Color.Black;
				this.Outline.Ambient = System.Drawing.Color.Black;
			}
		}
	}
}
