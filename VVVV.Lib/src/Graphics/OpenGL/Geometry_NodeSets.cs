/*
 * Defines the vertex-array geometry that drawing code binds, plus a shared unit quad node.
 * GeometryResource receives buffers that already exist for positions, normals and UVs. It records
 * them in a vertex array object at attribute locations 0, 1 and 2, and it disposes them along with
 * itself. QuadGeometryResource supplies fixed data for a one-unit square in the XY plane, centred
 * on the origin. StaticGeometries hands out a single provider for that quad.
 */
using VVVV.Core;
using VVVV.Lib.ResourceManagement;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    using vec2 = Vector2;
    using vec3 = Vector3;

    public static class StaticGeometries
    {
        /// <summary>
        /// This field is static, so every call to Quad returns the same provider. The lambda runs
        /// once per renderer and uses that renderer's graphics context.
        /// </summary>
        static GeometryProvider QuadGeometryProvider = new GeometryProvider((r) => new QuadGeometryResource(r.GraphicsContext));

        [NodeAttribute]
        public static GeometryProvider Quad()
        {
            return QuadGeometryProvider;
        }
    }

    public class GeometryResource : Resource
    {
        readonly IGraphicsContext FContext;
        readonly int FHandle;

        public int Handle
        {
            get { return FHandle; }
        }

        public BufferResource<vec3> PositionBuffer { get; private set; }
        public BufferResource<vec3> NormalBuffer { get; private set; }
        public BufferResource<vec2> UVBuffer { get; private set; }

        public BeginMode Mode { get; private set; }

        public GeometryResource(IGraphicsContext gc, BufferResource<vec3> positionBuffer, BufferResource<vec3> normalBuffer, BufferResource<vec2> uvBuffer, BeginMode mode)
        {
            FContext = gc;

            PositionBuffer = positionBuffer;
            NormalBuffer = normalBuffer;
            UVBuffer = uvBuffer;

            Mode = mode;

            // The vertex array records which buffer is bound to ArrayBuffer at each
            // VertexAttribPointer call, so each buffer is bound just before its attribute is set.
            // Position is required at location 0; normals and UVs are optional.
            GL.GenVertexArrays(1, out FHandle);
            GL.BindVertexArray(Handle);
            GL.BindBuffer(BufferTarget.ArrayBuffer, PositionBuffer.Handle);
            GL.EnableVertexAttribArray(0);
            GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, 0);

            if (NormalBuffer != null)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, NormalBuffer.Handle);
                GL.EnableVertexAttribArray(1);
                GL.VertexAttribPointer(1, 3, VertexAttribPointerType.Float, false, 0, 0);
            }

            if (UVBuffer != null)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, UVBuffer.Handle);
                GL.EnableVertexAttribArray(2);
                GL.VertexAttribPointer(2, 2, VertexAttribPointerType.Float, false, 0, 0);
            }

            // Unbinding here stops later buffer binds from changing this vertex array.
            GL.BindVertexArray(0);
        }

        protected override void Dispose(bool disposing)
        {
            var handle = FHandle;
            GL.DeleteVertexArrays(1, ref handle);

            // The resource owns its buffers: disposing it also disposes the position buffer and
            // any normal or UV buffer.
            PositionBuffer.Dispose();
            if (NormalBuffer != null) NormalBuffer.Dispose();
            if (UVBuffer != null) UVBuffer.Dispose();
        }
    }

    public class QuadGeometryResource : GeometryResource
    {
        private static vec3[] vertices = new vec3[]
        {
           new vec3( 0.5f,  0.5f, 0.0f), new vec3( 0.5f, -0.5f, 0.0f), new vec3(-0.5f, -0.5f, 0.0f), new vec3(-0.5f,  0.5f, 0.0f)
        };

        private static vec3[] normals = new vec3[]
        {
            new vec3(0.0f, 0.0f, 1.0f), new vec3(0.0f, 0.0f, 1.0f), new vec3(0.0f, 0.0f, 1.0f), new vec3(0.0f, 0.0f, 1.0f)
        };

        /// <summary>
        /// V runs opposite to Y: the corner (0.5, 0.5) gets UV (1, 0), and (-0.5, -0.5) gets (0,
        /// 1).
        /// </summary>
        private static vec2[] uvs = new vec2[]
        {
           new vec2(1, 0), new vec2(1, 1), new vec2(0, 1), new vec2(0, 0)
        };

        public QuadGeometryResource(IGraphicsContext gc) : base(gc, new BufferResource<vec3>(gc, vertices, BufferTarget.ArrayBuffer), new BufferResource<vec3>(gc, normals, BufferTarget.ArrayBuffer), new BufferResource<vec2>(gc, uvs, BufferTarget.ArrayBuffer), BeginMode.Quads)
        {

        }
    }
}
