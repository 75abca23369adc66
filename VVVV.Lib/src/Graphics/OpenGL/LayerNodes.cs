/*
 * Two layer nodes that combine other layers into one drawable layer. Update stores the inputs and
 * returns the same instance, so the node's output is the group itself. Draw then passes the
 * renderer to the stored layers in order.
 */
using VVVV.Core;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    [NodeAttribute]
    public class Group : Layer
    {
        private Layer a;
        private Layer b;
        public Layer Update(Layer a, Layer b)
        {
            this.a = a;
            this.b = b;
            return this;
        }

        public override void Draw(Renderer r)
        {
            a.Draw(r);
            b.Draw(r);
        }
    }

    [NodeAttribute]
    public class GroupSpectral : Layer
    {
        private Layer[] layers;
        public Layer Update(Layer[] layers)
        {
            this.layers = layers;
            return this;
        }

        public override void Draw(Renderer r)
        {
            foreach (var layer in layers)
            {
                // Null entries in the array are skipped rather than drawn.
                if (layer != null) layer.Draw(r);
            }
        }
    }
}
