/*
 * Holds the GPU vertex and index buffers for one piece of geometry on one graphics device, along
 * with the counts and primitive type that a draw call needs. Update turns an OpenTK point array
 * and a triangle index list into white vertices and a 16- or 32-bit index buffer, and releases the
 * buffers it replaces. The quad subclass instead fills a fixed four-vertex strip once at
 * construction and has no index buffer. XnaResources separately keeps a one-pixel white texture
 * and a font slot for the same device.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace VVVV.Lib.Graphics.Xna
{
    public class GeometryResource : IDisposable
    {
        public GraphicsDevice GraphicsDevice
        {
            get;
            protected set;
        }

        public VertexBuffer VertexBuffer
        {
            get; set;
        }
        public IndexBuffer IndexBuffer
        {
            get; set;
        }

        /// <summary>
        /// The defaults of 4 vertices and 2 primitives match the four-vertex strip that
        /// QuadGeometryResource builds without setting these fields.
        /// </summary>
        public int VertexCount = 4;

        public int PrimitiveCount = 2;

        public PrimitiveType PrimitiveType;

        public GeometryResource(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }

        public void Update(global::OpenTK.Vector3[] openTKPoints, int[] indices)
        {
            var Vecs = new Microsoft.Xna.Framework.Vector3[openTKPoints.Length];
            // Copied one point at a time: a block copy takes arrays of primitives only.
            for (int i = 0; i < openTKPoints.Length; i++)
                Vecs[i] = new Microsoft.Xna.Framework.Vector3(openTKPoints[i].X, openTKPoints[i].Y, openTKPoints[i].Z);
            VertexCount = Vecs.Length;
            // Integer division drops an incomplete trailing triangle, so 7 indices give 2
            // primitives.
            PrimitiveCount = indices.Length / 3;
            PrimitiveType = PrimitiveType.TriangleList;

            // The buffers of an earlier update are released before new ones replace them.
            Dispose();
            VertexBuffer = new VertexBuffer(GraphicsDevice, VertexPositionColor.VertexDeclaration, Vecs.Length, BufferUsage.WriteOnly);
            var vertices = new VertexPositionColor[Vecs.Length];
            for (int i = 0; i < Vecs.Length; i++)
            {
                vertices[i] = new VertexPositionColor(Vecs[i], Microsoft.Xna.Framework.Color.White);
            }
            // For an empty point array the buffer is still created, but no data is set.
            if (Vecs.Length > 0)
            {
                VertexBuffer.SetData<VertexPositionColor>(vertices);
            }
            //for small enough shapes use 16bit indices else 32bit
            if (Vecs.Length < 65535)
            {
                var Shorts = new short[indices.Length];
                for (int i = 0; i < indices.Length; i++)
                {
                    Shorts[i] = (short)indices[i];
                }
                IndexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.SixteenBits, Shorts.Length, BufferUsage.WriteOnly);

                IndexBuffer.SetData(Shorts);
            }
            else
            {
                IndexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.ThirtyTwoBits, indices.Length, BufferUsage.WriteOnly);
                IndexBuffer.SetData(indices);
            }
        }

        public void Dispose()
        {
            if (VertexBuffer != null)
            {
                VertexBuffer.Dispose();
                VertexBuffer = null;
            }
            if (IndexBuffer != null)
            {
                IndexBuffer.Dispose();
                IndexBuffer = null;
            }
        }
    }

    public class QuadGeometryResource : GeometryResource
    {
        public QuadGeometryResource(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
            // Field initializers run before the base constructor, so FVertices already exists
            // here. Drawn as a strip, the corners form two triangles: (0,1,2) and (1,2,3).
            // Together they make a unit square centred on the origin in the z = 0 plane.
            FVertices[0].Position = new Microsoft.Xna.Framework.Vector3(-0.5f, -0.5f, 0.0f);
            FVertices[1].Position = new Microsoft.Xna.Framework.Vector3(-0.5f, 0.5f, 0.0f);
            FVertices[2].Position = new Microsoft.Xna.Framework.Vector3(0.5f, -0.5f, 0.0f);
            FVertices[3].Position = new Microsoft.Xna.Framework.Vector3(0.5f, 0.5f, 0.0f);

            FVertices[0].Color = Microsoft.Xna.Framework.Color.Gray;
            FVertices[1].Color = Microsoft.Xna.Framework.Color.Gray;
            FVertices[2].Color = Microsoft.Xna.Framework.Color.Gray;
            FVertices[3].Color = Microsoft.Xna.Framework.Color.Gray;

            // No index buffer is set, so the engine draws this quad non-indexed, using the
            // inherited count of 2 primitives.
            VertexBuffer = new VertexBuffer(graphicsDevice, VertexPositionColor.VertexDeclaration, 4, BufferUsage.WriteOnly);
            VertexBuffer.SetData(FVertices);
            PrimitiveType = PrimitiveType.TriangleStrip;
        }

        VertexPositionColor[] FVertices = new VertexPositionColor[4];
    }

    public class XnaResources
    {
        public SpriteFont Font
        {
            get;
            private set;
        }
        public Texture2D WhiteTexture
        {
            get;
            private set;
        }

        public XnaResources(GraphicsDevice graphicsDevice, IServiceProvider services)
        {
            WhiteTexture = new Texture2D(graphicsDevice, 1, 1);
            WhiteTexture.SetData(new Microsoft.Xna.Framework.Color[] { Microsoft.Xna.Framework.Color.White });
        }
    }
}
