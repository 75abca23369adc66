using System;
using System.Linq;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using VVVV.Lib.Graphics.OpenGL;
using Xunit;

// The OpenGL renderer on a real context (Mesa under Xvfb): pictures are read back from the frame.
public class OpenGLRendererTests
{
    static readonly Vector4 Black = new Vector4(0, 0, 0, 1);
    static readonly Matrix4 I = Matrix4.Identity;
    const string White = "255,255,255", None = "0,0,0";

    // The colour at clip-space (x, y) of the 256 x 256 frame just drawn.
    static string Pixel(float x, float y)
    {
        var p = new byte[4];
        GL.ReadPixels((int)((x + 1) * 128), (int)((y + 1) * 128), 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, p);
        return string.Join(",", p.Take(3));
    }

    static ShaderProgram Program(VertexShader vs = null, FragmentShader fs = null)
    {
        return ShaderNode.LinkShaders(vs ?? VertexShader.Default, fs ?? FragmentShader.Default);
    }

    static Layer Draw(GeometryProvider geometry, ShaderProgram program = null, bool depthTest = true, int count = 1)
    {
        return new Drawer().DrawPrimitive(geometry, program ?? Program(), depthTest: depthTest, primitiveCount: count);
    }

    class CountedQuad : QuadGeometryResource
    {
        public bool Disposed;
        public CountedQuad(Renderer r) : base(r.GraphicsContext) { }
        protected override void Dispose(bool disposing) { Disposed = true; base.Dispose(disposing); }
    }

    [Fact]
    public void Renderer_draws_the_layer_on_the_background_keeps_the_matrices_and_drops_its_pools_when_disposed()
    {
        CountedQuad quad = null;
        var layer = Draw(new GeometryProvider(r => quad = new CountedQuad(r)));
        var view = Matrix4.CreateTranslation(1, 2, 3);
        var projection = Matrix4.CreateScale(2);
        var disposing = false;
        var renderer = new Renderer();
        renderer.Disposing += (s, e) => disposing = true;

        renderer.Update(layer, new Vector4(1, 0, 0, 1), view, projection);
        Assert.Equal(White, Pixel(0, 0));
        Assert.Equal("255,0,0", Pixel(-0.9f, -0.9f));
        Assert.Equal(view, Renderer.GetView(renderer));
        Assert.Equal(projection, Renderer.GetProjection(renderer));

        renderer.Update(Layer.Empty, Black, I, I, false);
        Assert.Equal(White, Pixel(0, 0));
        renderer.Update(Layer.Empty, Black, I, I);
        Assert.Equal(None, Pixel(0, 0));

        Assert.False(quad.Disposed);
        renderer.Dispose();
        Assert.True(disposing);
        Assert.True(quad.Disposed);
    }
}
