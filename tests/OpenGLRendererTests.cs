/*
 * Renders layers through the library's OpenGL renderer into a 256 by 256 frame and reads single
 * pixels back to check what was drawn; the default shaders draw white. Helpers link shader
 * programs, falling back to the default vertex and fragment shaders, and wrap geometry into a
 * drawn layer. Renderer.Update then takes the layer, background colour, view and projection. Other
 * facts check resource lifetimes: caching of geometries and programs, disposal along with the
 * renderer, and relinking after shader code changes.
 */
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
        // Clip space -1..1 maps to pixels 0..256, so 0 reads pixel 128 and -0.9 reads pixel 12.
        // Only RGB is compared.
        GL.ReadPixels((int)((x + 1) * 128), (int)((y + 1) * 128), 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, p);
        return string.Join(",", p.Take(3));
    }

    static ShaderProgram Program(VertexShader vs = null, FragmentShader fs = null)
    {
        // Any missing stage uses the default shader.
        return ShaderNode.LinkShaders(vs ?? VertexShader.Default, fs ?? FragmentShader.Default);
    }

    static Layer Draw(GeometryProvider geometry, ShaderProgram program = null, bool depthTest = true, int count = 1)
    {
        // The depth test is on and one primitive is drawn unless asked otherwise.
        return new Drawer().DrawPrimitive(geometry, program ?? Program(), depthTest: depthTest, primitiveCount: count);
    }

    /// <summary>
    /// Records disposal so the test can see the renderer release the geometry it created.
    /// </summary>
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
        // The factory records the quad resource built from it, so its disposal can be checked at
        // the end.
        var layer = Draw(new GeometryProvider(r => quad = new CountedQuad(r)));
        var view = Matrix4.CreateTranslation(1, 2, 3);
        var projection = Matrix4.CreateScale(2);
        var disposing = false;
        var renderer = new Renderer();
        renderer.Disposing += (s, e) => disposing = true;

        // The white quad covers the centre, while the corner shows the red background.
        renderer.Update(layer, new Vector4(1, 0, 0, 1), view, projection);
        Assert.Equal(White, Pixel(0, 0));
        Assert.Equal("255,0,0", Pixel(-0.9f, -0.9f));
        Assert.Equal(view, Renderer.GetView(renderer));
        Assert.Equal(projection, Renderer.GetProjection(renderer));

        // With false as the last argument the previous picture remains; with the default the frame
        // clears to black.
        renderer.Update(Layer.Empty, Black, I, I, false);
        Assert.Equal(White, Pixel(0, 0));
        renderer.Update(Layer.Empty, Black, I, I);
        Assert.Equal(None, Pixel(0, 0));

        Assert.False(quad.Disposed);
        // Disposing raises the event and disposes the quad resource.
        renderer.Dispose();
        Assert.True(disposing);
        Assert.True(quad.Disposed);
    }

    [Fact]
    public void Renderer_whose_window_was_closed_draws_no_more()
    {
        var renderer = new Renderer();
        renderer.Close();
        // Keeps updating for up to 100 frames of 10 ms until the closed window stops existing.
        for (var frame = 0; frame < 100 && renderer.Exists; frame++)
        {
            System.Threading.Thread.Sleep(10);
            renderer.Update(Layer.Empty, Black, I, I);
        }
        Assert.False(renderer.Exists);
        renderer.Dispose();
    }

    [Fact]
    public void Renderer_resized_before_its_first_frame_draws_that_frames_layer_at_the_new_size()
    {
        using (var renderer = new Renderer())
        {
            renderer.ProcessEvents();   // the window is shown: OpenTK handles its map event alone
            // As a window manager does to a new window: the resize reaches the renderer while its
            // first Update pumps the window's events.
            ProgramTests.Run("xdotool", "windowsize --sync " + renderer.WindowInfo.Handle + " 300 300");
            // The first frame then happens at the new size and still draws its layer.
            renderer.Update(Draw(StaticGeometries.Quad()), Black, I, I);
            Assert.Equal(300, renderer.ClientSize.Width);
            Assert.Equal(White, Pixel(0, 0));
        }
    }

    [Fact]
    public void Layers_draw_in_order_and_GroupSpectral_skips_null_layers()
    {
        var red = new FragmentShader(new FragmentShaderProvider { Code = "#version 330\nout vec4 c;\nvoid main() { c = vec4(1.0, 0.0, 0.0, 1.0); }" });
        var whiteQuad = Draw(StaticGeometries.Quad(), depthTest: false);
        var redQuad = Draw(StaticGeometries.Quad(), Program(fs: red), false);
        using (var renderer = new Renderer())
        {
            // Without depth testing the later layer wins, so the red quad covers the white one at
            // the centre.
            renderer.Update(new Group().Update(whiteQuad, redQuad), Black, I, I);
            Assert.Equal("255,0,0", Pixel(0, 0));
            // The null entry is skipped, and white, drawn last, covers red. The corner stays
            // background because it lies outside the quad.
            renderer.Update(new GroupSpectral().Update(new[] { redQuad, null, whiteQuad }), Black, I, I);
            Assert.Equal(White, Pixel(0, 0));
            Assert.Equal(None, Pixel(-0.9f, 0.9f));
        }
    }

    [Fact]
    public void Geometries_draw_and_are_rebuilt_only_when_their_inputs_change()
    {
        // Nodes hand back the same geometry while their inputs are equal. Line compares the points
        // rather than the collection, so reversed points rebuild the line but an equal list does
        // not.
        Assert.Same(StaticGeometries.Quad(), StaticGeometries.Quad());
        var grid = new GridState();
        var line = new LineState();
        var sphere = new SphereState();
        var g = grid.Grid(3, 3);
        Assert.Same(g, grid.Grid(3, 3));
        Assert.NotSame(g, grid.Grid(4, 3));
        var across = new[] { new Vector3(-1, 0.01f, 0), new Vector3(1, 0.01f, 0) };
        var l = line.Line(across.Reverse());
        Assert.NotSame(l, line.Line(across));
        Assert.Same(line.Line(across), line.Line(across.ToList()));
        var s = sphere.Sphere(0.8f);
        Assert.Same(s, sphere.Sphere(0.8f));
        Assert.NotSame(s, sphere.Sphere(0.5f));

        using (var renderer = new Renderer())
        {
            renderer.Update(Draw(grid.Grid(4, 3)), Black, I, I);
            // The grid covers (0.45, 0.45) but not (0.6, 0.6).
            Assert.Equal(White, Pixel(0.45f, 0.45f));
            Assert.Equal(None, Pixel(0.6f, 0.6f));
            // With radius 0.5, (0, 0.45) is inside, while (0.45, 0.45) lies about 0.64 from the
            // centre and is outside.
            renderer.Update(Draw(sphere.Sphere(0.5f)), Black, I, I);
            Assert.Equal(White, Pixel(0, 0.45f));
            Assert.Equal(None, Pixel(0.45f, 0.45f));
            renderer.Update(Draw(sphere.Sphere(0.5f, 128, 128)), Black, I, I);   // over 65535 indices
            Assert.Equal(White, Pixel(0, 0.45f));
            // The line runs along y 0.01, so it covers that row but not y 0.1.
            renderer.Update(Draw(line.Line(across)), Black, I, I);
            Assert.Equal(White, Pixel(0.9f, 0.01f));
            Assert.Equal(None, Pixel(0.9f, 0.1f));
        }
    }

    [Fact]
    public void SomeVertexShader_draws_one_scaled_instance_per_point_moved_by_the_view()
    {
        // The default program's source is shared between links.
        Assert.Same(Program().Source, Program().Source);
        var buffer = new BufferTextureState();
        var points = new[] { new Vector4(-0.5f, 0, 0, 1), new Vector4(0.5f, 0, 0, 1) };
        // Equal points passed as a list return the same buffer texture.
        var texture = buffer.BufferTexture(points);
        Assert.Same(texture, buffer.BufferTexture(points.ToList()));
        var program = Program(new SomeVertexShaderState().SomeVertexShader(0.2f, texture));
        using (var renderer = new Renderer())
        {
            // One instance per point, at x -0.5 and 0.5, is scaled by 0.2 and shifted up 0.5 by
            // the view. Pixels near (±0.5, 0.5) are therefore white, while the gap between the
            // instances and a point 0.15 below one stay black.
            renderer.Update(Draw(StaticGeometries.Quad(), program, count: 2), Black, Matrix4.CreateTranslation(0, 0.5f, 0), I);
            Assert.Equal(White, Pixel(-0.5f, 0.55f));
            Assert.Equal(White, Pixel(0.45f, 0.45f));
            Assert.Equal(None, Pixel(0, 0.5f));
            Assert.Equal(None, Pixel(0.5f, 0.35f));
        }
    }

    [Fact]
    public void Texture_is_loaded_from_the_image_file()
    {
        using (var renderer = new Renderer())
        using (var handle = TextureNodes.Texture().GetResource(renderer))
        {
            handle.Resource.Activate();
            int width;
            // The loaded texture is 4 texels wide, and every RGBA byte is 255.
            GL.GetTexLevelParameter(TextureTarget.Texture2D, 0, GetTextureParameter.TextureWidth, out width);
            var texels = new byte[4 * 4 * 4];
            GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.Rgba, PixelType.UnsignedByte, texels);
            Assert.Equal(4, width);
            Assert.All(texels, t => Assert.Equal(255, t));
        }
    }

    [Fact]
    public void Changing_the_shader_code_drops_the_linked_programs_and_relinks_with_the_new_code()
    {
        var code = new VertexShaderProvider { Code = "#version 330\nlayout(location = 0) in vec4 p;\nvoid main() { gl_Position = p; }" };
        var program = Program(new VertexShader(code));
        var quad = Draw(StaticGeometries.Quad(), program);
        using (var renderer = new Renderer())
        {
            renderer.Update(quad, Black, I, I);
            Assert.Equal(White, Pixel(-0.25f, 0));
            ShaderProgramResource linked;
            using (var handle = program.Source.GetResource(renderer))
                linked = handle.Resource;

            // Changing the code drops the linked program, so its Handle throws. The next Update
            // relinks, and the quad shifts 0.5 to the right.
            code.Code = "#version 330\nlayout(location = 0) in vec4 p;\nvoid main() { gl_Position = p + vec4(0.5, 0.0, 0.0, 0.0); }";
            Assert.Throws<InvalidOperationException>(() => linked.Handle);
            renderer.Update(quad, Black, I, I);
            Assert.Equal(None, Pixel(-0.25f, 0));
            Assert.Equal(White, Pixel(0.75f, 0));
        }
    }

    [Fact]
    public void A_shader_that_fails_to_compile_or_to_link_is_reported_with_its_log()
    {
        var broken = new VertexShader(new VertexShaderProvider { Code = "#version 330\nvoid main() { gl_Position = vec4(0.0) }" });
        var mainless = new FragmentShader(new FragmentShaderProvider { Code = "#version 330\nout vec4 c;\nvoid colour() { c = vec4(1.0); }" });
        using (var renderer = new Renderer())
        {
            // A missing semicolon fails to compile and a fragment shader without main fails to
            // link. Each failure is thrown as an InvalidOperationException carrying the log in its
            // message.
            var compile = Assert.Throws<InvalidOperationException>(() => renderer.Update(Draw(StaticGeometries.Quad(), Program(broken)), Black, I, I));
            Assert.NotEmpty(compile.Message);
            var link = Assert.Throws<InvalidOperationException>(() => renderer.Update(Draw(StaticGeometries.Quad(), Program(fs: mainless)), Black, I, I));
            Assert.Contains("main", link.Message);
        }
    }
}
