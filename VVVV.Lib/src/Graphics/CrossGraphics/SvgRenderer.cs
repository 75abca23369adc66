/*
 * Renders a CrossGraphics layer into SVG text and returns that text rather than writing a file. An
 * SvgGraphics writes into a StringWriter sized width by height, the layer draws into it between
 * BeginDrawing and EndDrawing, and the writer's contents are returned. Fixed strings come back for
 * a null layer or a failed draw.
 */
using OpenTK;
using System.IO;
using VVVV.Core;

namespace VVVV.Lib.Graphics.CrossGraphics
{
    public static class SVGRenderer
    {
        [NodeAttribute]
        public static string Update(CrossGraphics.IRenderable rootControl, string fileName, int width = 512, int height = 512)
        {
            using (var sw = new StringWriter())
            {
                var graphics = new global::CrossGraphics.SvgGraphics(sw, new System.Drawing.RectangleF(0, 0, width, height));    
                if (rootControl != null)
                {
                    graphics.BeginDrawing();
                    try
                    {
                        try
                        {
                            rootControl.Render(graphics, new Vector2(width, height));
                        }
                        catch
                        {
                            // Any exception from Render is replaced by this text; the outer
                            // finally still runs EndDrawing before the method returns.
                            return "error on draw";
                        }
                    }
                    finally
                    {
                        graphics.EndDrawing();    
                    }
                    
                    return sw.ToString();
                }
            }

            return "no root";
        }
    }
}
