using System.Linq;
using OpenTK;
using VVVV.Lib.Graphics.OpenGL;

// The library's OpenGL example, the host's part only: it creates the nodes, calls them once a
// frame and shows a sphere, a grid and a line with the default shaders until the window is closed.
static class Program
{
    static void Main()
    {
        var renderer = new Renderer();

        var sphere = new SphereState();
        var grid = new GridState();
        var line = new LineState();
        Drawer sphereDrawer = new Drawer(), gridDrawer = new Drawer(), lineDrawer = new Drawer();
        var scene = new GroupSpectral();
        var wave = Enumerable.Range(0, 41).Select(i => new Vector3(i / 20f - 1, 0.8f + 0.1f * (float)System.Math.Sin(i / 3.0), 0)).ToArray();

        while (renderer.Exists)
        {
            var program = ShaderNode.LinkShaders(VertexShader.Default, FragmentShader.Default);
            var layer = scene.Update(new Layer[]
            {
                gridDrawer.DrawPrimitive(grid.Grid(9, 9), program, wireframe: true),
                sphereDrawer.DrawPrimitive(sphere.Sphere(0.3f), program, wireframe: true),
                lineDrawer.DrawPrimitive(line.Line(wave), program),
            });
            renderer.Update(layer, new Vector4(0.1f, 0.2f, 0.4f, 1), Matrix4.Identity, Matrix4.Identity);
        }
        renderer.Dispose();
    }
}
