// Stand-in for the CrossGraphics drawing library, which is not served: its colour, the IGraphics
// surface and the System.Drawing back end that draws into the swap chain stand-in's back buffer.
using System;
using System.Drawing;

namespace CrossGraphics
{
    public class Color
    {
        public readonly int Red, Green, Blue, Alpha;

        public Color(int red, int green, int blue, int alpha = 255)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        internal System.Drawing.Color ToDrawing()
        {
            return System.Drawing.Color.FromArgb(Alpha, Red, Green, Blue);
        }
    }

    public interface IGraphics
    {
        void SetColor(Color color);
        void FillRect(float x, float y, float width, float height);
        void DrawRect(float x, float y, float width, float height, float lineWidth);
    }

    /// <summary>Draws with System.Drawing into the swap chain's back buffer.</summary>
    public class Direct2DGraphics : IGraphics
    {
        readonly SharpDX.DXGI.SwapChain swapChain;
        Graphics graphics;
        System.Drawing.Color color = System.Drawing.Color.Black;

        public Direct2DGraphics(SharpDX.DXGI.SwapChain swapChain)
        {
            this.swapChain = swapChain;
        }

        public void BeginDrawing()
        {
            graphics = Graphics.FromImage(swapChain.BackBuffer);
        }

        public void Clear(Color color)
        {
            graphics.Clear(color.ToDrawing());
        }

        public void SetColor(Color color)
        {
            this.color = color.ToDrawing();
        }

        public void FillRect(float x, float y, float width, float height)
        {
            using (var brush = new SolidBrush(color))
                graphics.FillRectangle(brush, x, y, width, height);
        }

        public void DrawRect(float x, float y, float width, float height, float lineWidth)
        {
            using (var pen = new Pen(color, lineWidth))
                graphics.DrawRectangle(pen, x, y, width, height);
        }

        public void EndDrawing()
        {
            graphics.Dispose();
            graphics = null;
        }

        /// <summary>Drawing happens between BeginDrawing and EndDrawing only: nothing is held.</summary>
        public void Dispose()
        {
        }
    }
}
