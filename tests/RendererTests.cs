using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using OpenTK;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Nodes;
using Xunit;

public class RendererTests
{
    static readonly XNamespace Svg = "http://www.w3.org/2000/svg";

    static float Number(XElement e, string name)
    {
        return float.Parse((string)e.Attribute(name), CultureInfo.InvariantCulture);
    }

    static string Hex(CrossGraphics.Color c)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}", c.Red, c.Green, c.Blue);
    }

    // True when rect is the rectangle centred on position with the given size (as Rect_0 draws it).
    static bool At(XElement rect, Vector2 position, Vector2 size)
    {
        return Math.Abs(Number(rect, "x") - (position.X - size.X / 2)) < 0.01f
            && Math.Abs(Number(rect, "y") - (position.Y - size.Y / 2)) < 0.01f
            && Math.Abs(Number(rect, "width") - size.X) < 0.01f
            && Math.Abs(Number(rect, "height") - size.Y) < 0.01f;
    }

    [Fact]
    public void SvgOfTheGameSceneHoldsTheTerrainCellsAndTheWorms()
    {
        var root = new Root_0();
        try
        {
            for (int i = 0; i < 30; i++)
                root.update();
            var game = root.Game.Single();
            var svg = XDocument.Parse(SVGRenderer.Update(root.FState_Outputs_create_Group_Group_, "scene.svg", 500, 400)).Root;

            Assert.Equal(Svg + "svg", svg.Name);
            Assert.Equal("500", (string)svg.Attribute("width"));
            Assert.Equal("400", (string)svg.Attribute("height"));
            var rects = svg.Elements(Svg + "rect").ToList();
            var cells = game.FState_Outputs_create_Terrain_Terrain_.Cells.ToList();
            var worms = new[] { game.FState_Outputs_create_ShootingWorm_ShootingWorm_, game.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_ }
                .Select(w => w.FState_Outputs_create_Worm_Worm_).ToList();
            // Every cell is one filled rect in cell colour; a worm is a body and two gun rects.
            Assert.Equal(cells.Count + 3 * worms.Count, rects.Count);
            Assert.All(cells, c => Assert.Single(rects, r => At(r, c.FPosition_Inlets_, c.FSize_Inlets_)
                && (string)r.Attribute("fill") == Hex(Colors.ColorByIndex(6))));
            // A worm's body is centred 10 above the worm's position.
            Assert.All(worms, w => Assert.Single(rects, r => At(r, w.Position - new Vector2(0, 10), new Vector2(15, 15))
                && (string)r.Attribute("fill") == Hex(Colors.ColorByIndex(7))));
        }
        finally
        {
            root.FOutput_Outputs_create_Renderer_Renderer_.Dispose();
        }
    }

    [Fact]
    public void SvgRendererReportsNoRootAndErrorOnDrawAndOutlinesBorderedRects()
    {
        Assert.Equal("no root", SVGRenderer.Update(null, "none.svg"));
        // A group that was never updated has no list: its Render throws.
        Assert.Equal("error on draw", SVGRenderer.Update(new Group_0(), "error.svg"));

        // A bordered rect without a fill colour is only outlined, in the default border colour.
        var rect = new Rect_0();
        rect.update(new Vector2(50, 50), new Vector2(20, 10), null, null, true);
        var group = new Group_0();
        group.update(new List<IRenderable> { rect });
        var outline = XDocument.Parse(SVGRenderer.Update(group, "outline.svg")).Root.Elements(Svg + "rect").Single();
        Assert.True(At(outline, new Vector2(50, 50), new Vector2(20, 10)));
        Assert.Equal("none", (string)outline.Attribute("fill"));
        Assert.Equal(Hex(Colors.ColorByIndex(68)), (string)outline.Attribute("stroke"));
        Assert.Equal(0.9f, Number(outline, "stroke-width"), 3);
    }
}
