// A plain stand-in for Managed DirectX, a renderer for Windows that doesn't run here. It holds only
// the members the Model viewer calls, and draws the edges of each triangle it is asked to draw,
// transformed by World, View and Projection, onto the control with System.Drawing: no lighting,
// no textures, no depth test.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    public struct Vector2
    {
        public float X;
        public float Y;
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }
        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static Vector3 Normalize(Vector3 a) { float l = (float)Math.Sqrt(Dot(a, a)); return l == 0 ? a : a * (1 / l); }
    }

    /// <summary>
    /// A 4x4 matrix for row vectors (v * M), as Direct3D uses them.
    /// </summary>
    public struct Matrix
    {
        /// <summary>
        /// In Managed DirectX, Matrix holds sixteen float fields, so a default Matrix is all zeros;
        /// here a default Matrix has a null array, and only Identity and the methods that start
        /// from it give a usable one.
        /// </summary>
        public float[,] M;

        public static Matrix Identity
        {
            get { Matrix m = new Matrix(); m.M = new float[4, 4]; for (int i = 0; i < 4; i++) m.M[i, i] = 1; return m; }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            Matrix m = Identity;
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                {
                    m.M[r, c] = 0;
                    for (int k = 0; k < 4; k++) m.M[r, c] += a.M[r, k] * b.M[k, c];
                }
            return m;
        }

        public static Matrix PerspectiveFovRH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yscale = (float)(1 / Math.Tan(fieldOfViewY / 2));
            Matrix m = Identity;
            m.M[0, 0] = yscale / aspectRatio;
            m.M[1, 1] = yscale;
            m.M[2, 2] = zfarPlane / (znearPlane - zfarPlane);
            m.M[2, 3] = -1;
            m.M[3, 2] = znearPlane * zfarPlane / (znearPlane - zfarPlane);
            m.M[3, 3] = 0;
            return m;
        }

        public static Matrix LookAtRH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 z = Vector3.Normalize(cameraPosition - cameraTarget);
            Vector3 x = Vector3.Normalize(Vector3.Cross(cameraUpVector, z));
            Vector3 y = Vector3.Cross(z, x);
            Matrix m = Identity;
            m.M[0, 0] = x.X; m.M[0, 1] = y.X; m.M[0, 2] = z.X;
            m.M[1, 0] = x.Y; m.M[1, 1] = y.Y; m.M[1, 2] = z.Y;
            m.M[2, 0] = x.Z; m.M[2, 1] = y.Z; m.M[2, 2] = z.Z;
            m.M[3, 0] = -Vector3.Dot(x, cameraPosition);
            m.M[3, 1] = -Vector3.Dot(y, cameraPosition);
            m.M[3, 2] = -Vector3.Dot(z, cameraPosition);
            return m;
        }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    [Flags]
    public enum VertexFormats { Position = 0x2, Normal = 0x10, Diffuse = 0x40, Specular = 0x80, Texture1 = 0x100 }
    public enum FillMode { WireFrame = 2, Solid = 3 }
    public enum PrimitiveType { TriangleList = 4, TriangleStrip = 5 }
    public enum Usage { WriteOnly = 8 }
    public enum Pool { Managed = 1 }
    public enum LockFlags { None = 0 }
    [Flags]
    public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum DeviceType { Hardware = 1 }
    [Flags]
    public enum CreateFlags { SoftwareVertexProcessing = 0x20 }
    public enum SwapEffect { Discard = 1 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
    }

    public struct Material
    {
        public Color Diffuse;
        public Color Ambient;
    }

    public class BaseTexture
    {
    }

    public class Transforms
    {
        public Matrix World = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
    }

    public class RenderStates
    {
        /// <summary>
        /// FillMode is kept but never read: Solid still draws only edges here, while Direct3D fills
        /// the triangles.
        /// </summary>
        public FillMode FillMode = FillMode.Solid;
    }

    /// <summary>
    /// The bytes written into a locked buffer.
    /// </summary>
    public class GraphicsStream
    {
        internal List<byte> bytes = new List<byte>();

        public void Write(object value)
        {
            int size = Marshal.SizeOf(value);
            IntPtr memory = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(value, memory, false);
            byte[] data = new byte[size];
            Marshal.Copy(memory, data, 0, size);
            Marshal.FreeHGlobal(memory);
            bytes.AddRange(data);
        }
    }

    public class VertexBuffer
    {
        internal GraphicsStream stream = new GraphicsStream();
        internal int stride;
        private byte[] vertices = new byte[0];

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            // Only the vertex type's size is kept; numVerts, usage, format and pool are ignored
            // here, while Managed DirectX allocates and places the buffer from them.
            stride = Marshal.SizeOf(typeVertexType);
        }

        /// <summary>
        /// offsetToLock, sizeToLock and flags are ignored: each Lock empties the stream and Unlock
        /// takes all that was written, whereas Managed DirectX locks the given range and keeps the
        /// rest.
        /// </summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags) { stream.bytes.Clear(); return stream; }
        public void Unlock() { vertices = stream.bytes.ToArray(); }
        public void Dispose() { vertices = new byte[0]; }

        /// <summary>
        /// The position (the first three floats) of a vertex.
        /// </summary>
        internal Vector3 Position(int index)
        {
            return new Vector3(BitConverter.ToSingle(vertices, index * stride), BitConverter.ToSingle(vertices, index * stride + 4), BitConverter.ToSingle(vertices, index * stride + 8));
        }
    }

    public class IndexBuffer
    {
        internal short[] indices = new short[0];

        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool) { }
        /// <summary>
        /// lockAtOffset is ignored and the array replaces all the indices, where Managed DirectX
        /// writes the data starting at that offset.
        /// </summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags) { indices = (short[])((short[])data).Clone(); }
        public void Unlock() { }
        public void Dispose() { indices = new short[0]; }
    }

    /// <summary>
    /// Draws onto a bitmap the size of the control, and Present shows it on the control.
    /// </summary>
    public class Device
    {
        private Control control;
        private Bitmap backbuffer;
        private VertexBuffer streamsource;
        public Transforms Transform = new Transforms();
        public RenderStates RenderState = new RenderStates();
        public Material Material;
        public IndexBuffer Indices;
        public VertexFormats VertexFormat;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            control = renderWindow;
        }

        public Bitmap BackBuffer { get { return backbuffer; } }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            if (backbuffer != null) backbuffer.Dispose();
            backbuffer = new Bitmap(Math.Max(1, control.ClientSize.Width), Math.Max(1, control.ClientSize.Height));
            using (Graphics g = Graphics.FromImage(backbuffer)) g.Clear(color);
        }

        public void BeginScene() { }
        public void EndScene() { }

        public void Present()
        {
            using (Graphics g = control.CreateGraphics()) g.DrawImage(backbuffer, 0, 0);
        }

        public void SetTexture(int stage, BaseTexture texture) { }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { streamsource = streamData; }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
        {
            DrawTriangles(primitiveType, startIndex, primCount, i => baseVertex + Indices.indices[i]);
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            DrawTriangles(primitiveType, startVertex, primitiveCount, i => i);
        }

        /// <summary>
        /// The edges of each triangle: a list takes three new vertices a triangle, a strip one.
        /// </summary>
        private void DrawTriangles(PrimitiveType primitiveType, int start, int count, Func<int, int> vertex)
        {
            Matrix transform = Transform.World * Transform.View * Transform.Projection;
            using (Graphics g = Graphics.FromImage(backbuffer))
            using (Pen pen = new Pen(Material.Diffuse.A == 0 ? Color.Black : Material.Diffuse))
                for (int t = 0; t < count; t++)
                {
                    int first = start + (primitiveType == PrimitiveType.TriangleList ? t * 3 : t);
                    PointF?[] corners = new PointF?[3];
                    for (int c = 0; c < 3; c++) corners[c] = Project(streamsource.Position(vertex(first + c)), transform);
                    for (int c = 0; c < 3; c++)
                        if (corners[c].HasValue && corners[(c + 1) % 3].HasValue)
                            g.DrawLine(pen, corners[c].Value, corners[(c + 1) % 3].Value);
                }
        }

        /// <summary>
        /// Screen position of a point, or null when it is behind the camera.
        /// </summary>
        private PointF? Project(Vector3 p, Matrix m)
        {
            float[] v = new float[4];
            for (int c = 0; c < 4; c++) v[c] = p.X * m.M[0, c] + p.Y * m.M[1, c] + p.Z * m.M[2, c] + m.M[3, c];
            if (v[3] <= 0) return null;
            return new PointF((v[0] / v[3] + 1) / 2 * backbuffer.Width, (1 - v[1] / v[3]) / 2 * backbuffer.Height);
        }
    }
}
