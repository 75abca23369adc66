/*
 * Builds a UV sphere as indexed triangles. SphereState keeps the last radius, segment count and
 * ring count, and replaces its provider only when one of them changes. The provider's lambda calls
 * SphereGeometryResource.Create. Create computes positions, normals and UVs ring by ring, then the
 * triangle indices that join neighbouring rings.
 */
using System;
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

    #region Sphere
    public class SphereState : IDisposable
    {
        GeometryProvider FGeometryProvider;

        float FRadius;
        int FSegments;
        int FRings;

        [NodeAttribute]
        public GeometryProvider Sphere(float radius = 0.5f, int segments = 18, int rings = 9)
        {
            // Counts below 2 are raised to 2. Because the stored counts start at 0, the first call
            // always builds a provider.
            segments = System.Math.Max(segments, 2);
            rings = System.Math.Max(rings, 2);

            if (segments != FSegments || rings != FRings || radius != FRadius)
            {
                FSegments = segments;
                FRings = rings;
                FRadius = radius;

                if (FGeometryProvider != null) FGeometryProvider.Dispose();
                FGeometryProvider = new GeometryProvider((r) => SphereGeometryResource.Create(r.GraphicsContext, radius, segments, rings));
            }

            return FGeometryProvider;
        }

        public void Dispose()
        {
            if (FGeometryProvider != null)
            {
                FGeometryProvider.Dispose();
                FGeometryProvider = null;
            }
        }
    }

    public class SphereGeometryResource : IndexedGeometryResource
    {
        private SphereGeometryResource(IGraphicsContext gc, vec3[] positions, vec3[] normals, vec2[] uvs, ushort[] indices) : 
            base(gc, new BufferResource<vec3>(gc, positions, BufferTarget.ArrayBuffer), new BufferResource<vec3>(gc, normals, BufferTarget.ArrayBuffer), new BufferResource<vec2>(gc, uvs, BufferTarget.ArrayBuffer), new BufferResource<ushort>(gc, indices, BufferTarget.ElementArrayBuffer), BeginMode.Triangles)
        {
        }

        public static SphereGeometryResource Create(IGraphicsContext gc, float radius, int segments, int rings)
        {
            // The radius is passed as both radius and height, so the result is a sphere rather
            // than a stretched ellipsoid.
            var verticesNormalsUvs = CalculateVertices(radius, radius, (byte)segments, (byte)rings);
            var indices = CalculateElements(radius, radius, (byte)segments, (byte)rings);
            return new SphereGeometryResource(gc, verticesNormalsUvs.Item1, verticesNormalsUvs.Item2, verticesNormalsUvs.Item3, indices);
        }

        private static Tuple<vec3[], vec3[], vec2[]> CalculateVertices(float radius, float height, byte segments, byte rings)
        {
            vec3[] positions = new vec3[segments * rings];
            vec3[] normals = new vec3[segments * rings];
            vec2[] uvs = new vec2[segments * rings];

            int index = 0;

            for (double y = 0; y < rings; y ++)
            {
                // Phi goes from 0 at the first ring to pi at the last, so ring 0 sits at Y =
                // height and the last ring at Y = -height. With 9 rings the step is pi / 8.
                double phi = (y / (rings - 1)) * System.Math.PI;
                for (double x = 0; x < segments; x ++)
                {
                    // Theta divides by segments, not segments - 1, so the last column stops one
                    // step short of a full turn. The seam is then closed by the index wrap, not by
                    // a duplicate column. With 18 segments the step is 20 degrees.
                    double theta = (x / segments) * 2d * System.Math.PI;
                    var p = new vec3() { X = (float)(radius * System.Math.Sin(phi) * System.Math.Cos(theta)), Y = (float)(height * System.Math.Cos(phi)), Z = (float)(radius * System.Math.Sin(phi) * System.Math.Sin(theta)) };
                    // The sphere is centred on the origin, so the normalised position is the
                    // outward normal.
                    var n = Vector3.Normalize(p);
                    // U divides by segments - 1, so it reaches 1 at the last column even though
                    // that column does not lie on the seam.
                    var uv = new vec2() { X = (float)(x / (segments - 1)), Y = (float)(y / (rings - 1)) };

                    positions[index] = p;
                    normals[index] = n;
                    uvs[index] = uv;

                    index++;
                }
            }

            return Tuple.Create(positions, normals, uvs);
        }

        private static ushort[] CalculateElements(float radius, float height, byte segments, byte rings)
        {
            int num_vertices = segments * rings;
            ushort[] indices = new ushort[num_vertices * 6];
            int i = 0;

            // Each segment between ring y and ring y + 1 becomes two triangles, and the modulo
            // wraps the last segment back to column 0. With 18 segments, y = 0 and x = 17 give 17,
            // 35, 18 and 18, 0, 17.
            for (byte y = 0; y < rings - 1; y++)
            {
                for (byte x = 0; x < segments; x++)
                {
                    indices[i++] = (ushort)((y + 0) * segments + x);
                    indices[i++] = (ushort)((y + 1) * segments + x);
                    indices[i++] = (ushort)((y + 1) * segments + ((x + 1) % segments));

                    indices[i++] = (ushort)((y + 1) * segments + ((x + 1) % segments));
                    indices[i++] = (ushort)((y + 0) * segments + ((x + 1) % segments));
                    indices[i++] = (ushort)((y + 0) * segments + x);
                }
            }
            // Throws if any index would point past the last vertex, which is at index segments *
            // rings - 1.
            foreach (var index in indices) if (index >= segments * rings) throw new IndexOutOfRangeException();
            return indices;
        }
    }
    #endregion
}
