/*
 * Exposes a buffer of Vector4 values to shaders as an RGBA32F buffer texture, created per renderer
 * through the resource pool. The provider keeps a factory delegate and calls it for each renderer
 * that asks, so building the buffer and texture is up to the caller. The resource owns both its
 * texture name and the wrapped buffer and deletes them together; Activate binds it to the
 * texture-buffer target.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using VVVV.Lib.ResourceManagement;

namespace VVVV.Lib.Graphics.OpenGL
{
    public class BufferTextureProvider : ResourceProvider<Renderer, BufferTextureResource>
    {
        private readonly Func<Renderer, BufferTextureResource> FBufferTextureConstructor;

        public BufferTextureProvider(Func<Renderer, BufferTextureResource> bufferTextureConstructor)
        {
            FBufferTextureConstructor = bufferTextureConstructor;
        }

        protected override BufferTextureResource CreateResource(Renderer context)
        {
            return FBufferTextureConstructor(context);
        }
    }

    public class BufferTextureResource : Resource
    {
        private readonly int FHandle;
        private readonly BufferResource<Vector4> FTextureBuffer;

        public BufferTextureResource(IGraphicsContext gc, BufferResource<Vector4> textureBuffer)
        {
            FTextureBuffer = textureBuffer;
            FHandle = GL.GenTexture();
            GL.BindTexture(Target, FHandle);
            // Attaches the buffer's storage to the bound texture, so that each texel is read as
            // four 32-bit floats, one Vector4 element per texel; the texture is unbound again
            // right after.
            GL.TexBuffer(TextureBufferTarget.TextureBuffer, SizedInternalFormat.Rgba32f, textureBuffer.Handle);
            GL.BindTexture(Target, 0);
        }

        protected override void Dispose(bool disposing)
        {
            GL.DeleteTexture(FHandle);

            if (FTextureBuffer != null)
                FTextureBuffer.Dispose();
        }

        public void Activate()
        {
            GL.BindTexture(Target, FHandle);
        }

        public int Handle { get { return FHandle; } }

        public TextureTarget Target { get { return TextureTarget.TextureBuffer; } }
    }
}
