/*
 * Turns a list of 3D points into line strip geometry with position and UV buffers and no normals.
 * LineState rebuilds its provider only when the points differ from the last array. The provider's
 * lambda reads the vertices and uvs fields at the moment a resource is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VVVV.Core;
using VVVV.Lib.ResourceManagement;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    using vec2 = Vector2;
    using vec3 = Vector3;

    #region Lines
    public class LineState : IDisposable
    {
        GeometryProvider FGeometryProvider;

        public LineState()
        {
            FGeometryProvider = new GeometryProvider(r => new LineGeometryResource(r.GraphicsContext, vertices, uvs));
        }
        vec3[] vertices = new vec3[0];
        vec2[] uvs;
        [NodeAttribute]
        public GeometryProvider Line(IEnumerable<vec3> points)
        {
            points = points ?? Enumerable.Empty<vec3>();
            // Compares element by element, and null input counts as empty, so a first call with no
            // points keeps the provider made in the constructor.
            if (!vertices.SequenceEqual(points))
            {
                FGeometryProvider.Dispose();
                vertices = points.ToArray();
                uvs = new vec2[vertices.Length];
                for (int i = 0; i < vertices.Length; i++)
                {
                    // U runs from 0 at the first point to 1 at the last; with four points the
                    // values are 0, 1/3, 2/3 and 1. The single-argument vec2 constructor sets both
                    // components to that value.
                    uvs[i] = new vec2((float)i / (vertices.Length - 1));
                }
                FGeometryProvider = new GeometryProvider(r => new LineGeometryResource(r.GraphicsContext, vertices, uvs));
            }
            return FGeometryProvider;
        }

        public void Dispose()
        {
            FGeometryProvider.Dispose();
        }
    }

    public class LineGeometryResource : GeometryResource
    {
        public LineGeometryResource(IGraphicsContext gc, vec3[] vertices, vec2[] uvs) : base(gc, new BufferResource<vec3>(gc, vertices, BufferTarget.ArrayBuffer), null, new BufferResource<vec2>(gc, uvs, BufferTarget.ArrayBuffer), BeginMode.LineStrip)
        {

        }
    }
    #endregion
}
