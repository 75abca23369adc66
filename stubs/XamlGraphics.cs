// Stand-in for the CrossGraphics WPF back end (XamlGraphics), which is not served: each frame's
// rectangles become WPF Rectangle shapes on a Canvas.
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CrossGraphics
{
    public class XamlGraphics : IGraphics
    {
        readonly Canvas canvas;
        Brush brush = Brushes.Black;
        object entity;

        public XamlGraphics(Canvas canvas)
        {
            this.canvas = canvas;
        }

        /// <summary>Starts a frame: the shapes of the previous frame leave the canvas.</summary>
        public void BeginDrawing()
        {
            canvas.Children.Clear();
            entity = null;
        }

        /// <summary>The shapes drawn from now on carry entity in their Tag, for hit tests.</summary>
        public void BeginEntity(object entity)
        {
            this.entity = entity;
        }

        public void SetColor(Color color)
        {
            brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                (byte)color.Alpha, (byte)color.Red, (byte)color.Green, (byte)color.Blue));
        }

        public void FillRect(float x, float y, float width, float height)
        {
            Add(new Rectangle { Fill = brush }, x, y, width, height);
        }

        public void DrawRect(float x, float y, float width, float height, float lineWidth)
        {
            Add(new Rectangle { Stroke = brush, StrokeThickness = lineWidth }, x, y, width, height);
        }

        /// <summary>Ends the frame; WPF shows the canvas's shapes at its next layout pass.</summary>
        public void EndDrawing()
        {
            entity = null;
        }

        void Add(Rectangle rectangle, float x, float y, float width, float height)
        {
            rectangle.Width = width;
            rectangle.Height = height;
            rectangle.Tag = entity;
            Canvas.SetLeft(rectangle, x);
            Canvas.SetTop(rectangle, y);
            canvas.Children.Add(rectangle);
        }
    }
}
