/*
 * Turns a sequence of four-component vectors into a buffer texture provider for the node graph.
 * BufferTextureState keeps the last array it received and replaces its provider only when the
 * incoming points differ, so unchanged input returns the same provider. V4BufferTextureResource
 * wraps the array in an array buffer and passes it to BufferTextureResource.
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
    using vec4 = Vector4;

    public class BufferTextureState : IDisposable
    {
        BufferTextureProvider FBufferTextureProvider;
        private vec4[] data = new vec4[0];
        public BufferTextureState()
        {
            // The lambda reads the data field when a resource is created, not when the lambda is
            // built.
            FBufferTextureProvider = new BufferTextureProvider(r => new V4BufferTextureResource(r.GraphicsContext, data));
        }
        [NodeAttribute]
        public BufferTextureProvider BufferTexture(IEnumerable<vec4> points)
        {
            points = points ?? Enumerable.Empty<vec4>();
            // Compares element by element, and a null input counts as empty, so a first call with
            // no points keeps the provider made in the constructor.
            if (!data.SequenceEqual(points))
            {
                FBufferTextureProvider.Dispose();
                data = points.ToArray();
                FBufferTextureProvider = new BufferTextureProvider(r => new V4BufferTextureResource(r.GraphicsContext, data));
            }
            return FBufferTextureProvider;
        }
        public void Dispose()
        {
            FBufferTextureProvider.Dispose();
        }
    }

    public class V4BufferTextureResource : BufferTextureResource
    {
        public V4BufferTextureResource(IGraphicsContext gc, vec4[] vertices) : base(gc, new BufferResource<vec4>(gc, vertices, BufferTarget.ArrayBuffer))
        {
        }
    }
}
