/*
 * Builds an indexed grid mesh: a unit square in the XY plane, split into a lattice of vertices and
 * drawn as quads. GridState regenerates the vertex, normal, UV and index arrays only when the
 * clamped resolution changes. When that happens it disposes the old provider and creates a new one
 * whose lambda captures the fresh arrays. IndexedGeometryResource adds an element buffer to the
 * vertex array, and GridGeometryResource fills all four buffers from the arrays.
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

    #region Grid
    public class GridState : IDisposable
    {
        GeometryProvider FGridGeometryProvider;

        int FResolutionX;
        int FResolutionY;

        [NodeAttribute]
        public GeometryProvider Grid(int resolutionX = 2, int resolutionY = 2)
        {
            // Both resolutions are clamped to at least 2, so the step divisors below are never
            // zero. Because the fields start at 0, the first call always builds the mesh.
            resolutionX = System.Math.Max(resolutionX, 2);
            resolutionY = System.Math.Max(resolutionY, 2);

            if (resolutionX != FResolutionX || resolutionY != FResolutionY)
            {
                FResolutionX = resolutionX;
                FResolutionY = resolutionY;

                int index = 0;
                float stepX = 1f / (FResolutionX - 1);
                float stepY = 1f / (FResolutionY - 1);
                vec3[] vertices = new vec3[FResolutionX * FResolutionY];
                vec3[] normals = new vec3[vertices.Length];
                vec2[] uvs = new vec2[vertices.Length];
                for (int y = 0; y < FResolutionY; ++y)
                {
                    for (int x = 0; x < FResolutionX; ++x)
                    {
                        // Vertices run row by row from (-0.5, -0.5). With resolution 3 the step is
                        // 0.5, so x = 2 gives X = 0.5. U is X + 0.5, and V flips Y, so the bottom
                        // row gets V = 1.
                        vertices[index] = new vec3(-0.5f + stepX * x, -0.5f + stepY * y, 0f);
                        normals[index] = new vec3(0f, 0f, 1f);
                        uvs[index] = new vec2(vertices[index].X + 0.5f, 1f - (vertices[index].Y + 0.5f));
                        index++;
                    }
                }

                int elementIndex = 0;
                ushort vertexIndex = 0;
                // Each of the (resolutionX - 1) * (resolutionY - 1) cells gets four indices; for
                // resolution 3 that is 2 * 2 * 4 = 16.
                ushort[] indices = new ushort[(FResolutionX - 1) * (FResolutionY - 1) * 4];
                for (int y = 0; y < FResolutionY - 1; ++y)
                {
                    for (int x = 0; x < FResolutionX - 1; ++x)
                    {
                        // With resolution 3 the first cell is 0, 3, 4, 1: the vertex, the one
                        // above it, the one above and to the right, and its right neighbour.
                        indices[elementIndex] = vertexIndex;
                        indices[elementIndex + 1] = (ushort)(vertexIndex + FResolutionX);
                        indices[elementIndex + 2] = (ushort)(vertexIndex + FResolutionX + 1);
                        indices[elementIndex + 3] = (ushort)(vertexIndex + 1);
                        elementIndex += 4;
                        vertexIndex += 1;
                    }
                    // Skips the last vertex of each row, which starts no cell, so each new row
                    // begins at index y * resolutionX.
                    vertexIndex ++;
                }

                if (FGridGeometryProvider != null) FGridGeometryProvider.Dispose();
                FGridGeometryProvider = new GeometryProvider((r) => new GridGeometryResource(r.GraphicsContext, vertices, normals, uvs, indices));
            }

            return FGridGeometryProvider;
        }

        public void Dispose()
        {
            if(FGridGeometryProvider != null)
            {
                FGridGeometryProvider.Dispose();
                FGridGeometryProvider = null;
            }
        }
    }

    public class IndexedGeometryResource : GeometryResource
    {
        public BufferResource<ushort> IndexBuffer { get; private set; }

        public IndexedGeometryResource(IGraphicsContext gc, BufferResource<vec3> positionBuffer, BufferResource<vec3> normalBuffer, BufferResource<vec2> uvBuffer, BufferResource<ushort> indexBuffer, BeginMode mode) : base(gc, positionBuffer, normalBuffer, uvBuffer, mode)
        {
            IndexBuffer = indexBuffer;

            // The element array binding is part of vertex array state, so binding the index buffer
            // while this vertex array is bound stores it there. The base constructor has already
            // unbound the vertex array, so it is bound again here.
            GL.BindVertexArray(Handle);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, IndexBuffer.Handle);
            GL.BindVertexArray(0);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the index buffer first, then lets the base delete the vertex array and the
            // other buffers.
            IndexBuffer.Dispose();
            base.Dispose(disposing);
        }
    }

    public class GridGeometryResource : IndexedGeometryResource
    {
        public GridGeometryResource(IGraphicsContext gc, vec3[] vertices, vec3[] normals, vec2[] uvs, ushort[] indices) : 
            base(gc, new BufferResource<vec3>(gc, vertices, BufferTarget.ArrayBuffer), new BufferResource<vec3>(gc, normals, BufferTarget.ArrayBuffer), new BufferResource<vec2>(gc, uvs, BufferTarget.ArrayBuffer), new BufferResource<ushort>(gc, indices, BufferTarget.ElementArrayBuffer), BeginMode.Quads)
        {
        }
    }
    #endregion
}
