// Stand-in for the CrossGraphics SVG back end (SvgGraphics), which is not served: writes the
// rectangles drawn on the IGraphics surface as an SVG document into a TextWriter.
using System.Drawing;
using System.Globalization;
using System.IO;

namespace CrossGraphics
{
    public class SvgGraphics : IGraphics
    {
        readonly TextWriter writer;
        readonly RectangleF viewBox;
        string color = "#000000";
        string opacity = "1";

        public SvgGraphics(TextWriter writer, RectangleF viewBox)
        {
            this.writer = writer;
            this.viewBox = viewBox;
        }

        public void BeginDrawing()
        {
            writer.WriteLine("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" viewBox=\"{2} {3} {0} {1}\">",
                Number(viewBox.Width), Number(viewBox.Height), Number(viewBox.X), Number(viewBox.Y));
        }

        public void SetColor(Color color)
        {
            this.color = string.Format("#{0:X2}{1:X2}{2:X2}", color.Red, color.Green, color.Blue);
            opacity = Number(color.Alpha / 255f);
        }

        public void FillRect(float x, float y, float width, float height)
        {
            WriteRect(x, y, width, height, string.Format("fill=\"{0}\" fill-opacity=\"{1}\"", color, opacity));
        }

        public void DrawRect(float x, float y, float width, float height, float lineWidth)
        {
            WriteRect(x, y, width, height, string.Format("fill=\"none\" stroke=\"{0}\" stroke-opacity=\"{1}\" stroke-width=\"{2}\"",
                color, opacity, Number(lineWidth)));
        }

        public void EndDrawing()
        {
            writer.WriteLine("</svg>");
        }

        void WriteRect(float x, float y, float width, float height, string paint)
        {
            writer.WriteLine("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" {4} />",
                Number(x), Number(y), Number(width), Number(height), paint);
        }

        static string Number(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
