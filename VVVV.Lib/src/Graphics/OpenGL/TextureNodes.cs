/*
 * Exposes one shared texture node: a static provider that creates a 2D texture resource for each
 * renderer's graphics context, and every call to Texture returns it.
 */
using VVVV.Core;
using VVVV.Lib.ResourceManagement;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    using TextureUnit = OpenTK.Graphics.OpenGL.TextureUnit;

    public static class TextureNodes
    {
        static TextureProvider LenaTexture = new TextureProvider((r) => new TextureResource(r.GraphicsContext, TextureTarget.Texture2D));

        [NodeAttribute]
        public static TextureProvider Texture()
        {
            return LenaTexture;
        }
    }
}
