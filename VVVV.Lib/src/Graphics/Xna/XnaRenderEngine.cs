/*
 * Renders a scene graph with XNA: Render clears the frame, sets the viewport and passes the engine
 * to the scene element, whose rendering can call back Draw for geometry and DrawText for text.
 * Text goes through one SpriteBatch that is opened lazily. That batch is closed before any
 * geometry draw and at the end of each Render, so deferred text keeps its place in draw order. The
 * TypeHelpers extensions convert OpenTK math types to XNA ones, mostly by reinterpreting memory.
 */
using System;

namespace VVVV.Lib.Graphics.Xna
{
    public static class TypeHelpers
    {
        #region OpenTK to Xna
        public static unsafe Microsoft.Xna.Framework.Matrix ToXnaMatrix(this global::OpenTK.Matrix4 openTkMatrix)
        {
            // Reinterprets the 16 floats in place, which relies on both matrix types storing M11
            // through M44 in the same order.
            var AsXna = (Microsoft.Xna.Framework.Matrix*)&openTkMatrix;

            return *AsXna;
        }
        public static unsafe Microsoft.Xna.Framework.Vector4 ToXnaVector4(this global::OpenTK.Vector4 openTkVector4)
        {
            var AsXna = (Microsoft.Xna.Framework.Vector4*)&openTkVector4;
            return *AsXna;
        }
        public static unsafe Microsoft.Xna.Framework.Vector3 ToXnaVector3(this global::OpenTK.Vector4 openTkVector4)
        {
            // Reads only the first three floats, so X, Y and Z are kept and W is dropped.
            var AsXna = (Microsoft.Xna.Framework.Vector3*)&openTkVector4;
            return *AsXna;
        }
        public static unsafe Microsoft.Xna.Framework.Vector3 ToXnaVector3(this global::OpenTK.Graphics.Color4 openTkColor4)
        {
            // Reads R, G and B as a float vector and drops alpha.
            var OpenTkAsXnaVector3 = (Microsoft.Xna.Framework.Vector3*)&openTkColor4;
            return *OpenTkAsXnaVector3;
        }
        public static unsafe Microsoft.Xna.Framework.Color ToXnaColor(this global::OpenTK.Graphics.Color4 openTkColor4)
        {
            // Xna's Color packs four bytes, so the four floats are converted, not reinterpreted.
            return new Microsoft.Xna.Framework.Color(openTkColor4.R, openTkColor4.G, openTkColor4.B, openTkColor4.A);
        }
        #endregion
    }

    public class XnaRenderEngine : RenderEngine, IDisposable
    {
        public Microsoft.Xna.Framework.Graphics.GraphicsDevice GraphicsDevice { get; private set; }

        private Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch;
        /// <summary>
        /// Tracks whether Begin has been called without a matching End, so the two helpers below
        /// can be called any number of times in a row.
        /// </summary>
        private bool withinBatch;


        public XnaRenderEngine(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
            spriteBatch = new Microsoft.Xna.Framework.Graphics.SpriteBatch(graphicsDevice);
            Context = new RenderContext();
        }

        private void BeInBatch()
        {
            if (!withinBatch)
            {
                spriteBatch.Begin();
                withinBatch = true;
            }
        }

        private void StopBatch()
        {
            if (withinBatch)
            {
                spriteBatch.End();
                withinBatch = false;
            }
        }

        public override void Render(SceneElement sceneElement)
        {
            // Clears color to ClearColor, depth to 1 (the far end of the 0 to 1 range set below)
            // and stencil to 0.
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Graphics.ClearOptions.Target | Microsoft.Xna.Framework.Graphics.ClearOptions.DepthBuffer, ClearColor.ToXnaColor(), 1, 0);
            var viewport = new Microsoft.Xna.Framework.Graphics.Viewport()
            {
                X = 0,
                Y = 0,
                Width = Context.Width,
                Height = Context.Height,
                MinDepth = 0f,
                MaxDepth = 1.0f
            };
            GraphicsDevice.Viewport = viewport;

            GraphicsDevice.PresentationParameters.BackBufferWidth = viewport.Width;
            GraphicsDevice.PresentationParameters.BackBufferHeight = viewport.Height;
            sceneElement.Render(this);
            // Ends a batch left open by the last DrawText so its text is drawn this frame.
            StopBatch();
        }

        public override void Draw(Geometry geometry, Effect effect)
        {
            // SpriteBatch defers drawing until End, so text queued so far is flushed before this
            // geometry, keeping the order in which the scene issued them.
            StopBatch();
            Microsoft.Xna.Framework.Graphics.Effect xEffect = effect.XnaResourceProvider[GraphicsDevice];
            // Only a BasicEffect gets the camera's view and projection; other effects keep
            // whatever matrices they already hold.
            if (xEffect is Microsoft.Xna.Framework.Graphics.BasicEffect)
            {
                (xEffect as Microsoft.Xna.Framework.Graphics.BasicEffect).View = Camera.View.ToXnaMatrix();
                (xEffect as Microsoft.Xna.Framework.Graphics.BasicEffect).Projection = Camera.Perspective.ToXnaMatrix();
            }

            GeometryResource tempGeom = geometry.Xna[GraphicsDevice];
            // Geometry whose buffers were released, or never made, is skipped.
            if (tempGeom.VertexBuffer == null)
            {
                return;
            }
            //Microsoft.Xna.Framework.Graphics.VertexBuffer- position
            GraphicsDevice.SetVertexBuffer(tempGeom.VertexBuffer);

            bool useIndexBuffer = tempGeom.IndexBuffer != null;
            // Indices is assigned even when null, so the index buffer of a previously drawn
            // geometry does not stay bound.
            GraphicsDevice.Indices = tempGeom.IndexBuffer;
            //loops through effect.cT.passes
            foreach (var pass in xEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                //draws vertices using currently set vertex buffer + draws primitives
                if (useIndexBuffer)
                {
                    // Each pass of the current technique draws the whole geometry once, over
                    // VertexCount vertices starting at vertex 0.
                    GraphicsDevice.DrawIndexedPrimitives(tempGeom.PrimitiveType, 0, 0, tempGeom.VertexCount, 0, tempGeom.PrimitiveCount);
                }
                else
                {
                    GraphicsDevice.DrawPrimitives(tempGeom.PrimitiveType, 0, tempGeom.PrimitiveCount);
                }
            }
        }

        public override void DrawText(string text, global::OpenTK.Matrix4 transform, global::OpenTK.Graphics.Color4 color, string font)
        {
            // Only the translation part (M41, M42) of the transform places the text; its rotation
            // and scale are ignored.
            var Position2D = WorldToPix(transform.M41, transform.M42, Camera);
            var Scalefactor = Camera.View.M11;
            Scalefactor *= 0.5f;//font is double the size as on old rendering engine
            BeInBatch();
            spriteBatch.DrawString(Soup.Font, text ?? string.Empty, new Microsoft.Xna.Framework.Vector2(Position2D.X, Position2D.Y), color.ToXnaColor(), 0, new Microsoft.Xna.Framework.Vector2(0, 0), Scalefactor, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
        }

        /// <summary>
        /// Maps a world point to pixels through the view matrix alone, with no perspective divide.
        /// The view-space range -1 to 1 is halved, then shifted and scaled to the context, with Y
        /// flipped so that up points toward row 0. With an identity view, (0, 0) lands at (Width/2,
        /// Height/2) and (1, 1) at (Width, 0).
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 WorldToPix(float x, float y, Camera camera)
        {
            var P2 = new Microsoft.Xna.Framework.Vector4(x, y, 0, 1);
            P2 = Microsoft.Xna.Framework.Vector4.Transform(P2, camera.View.ToXnaMatrix());
            P2 /= 2;
            P2 = new Microsoft.Xna.Framework.Vector4((P2.X + .5f) * Context.Width, (.5f - P2.Y) * Context.Height, 0, 1);
            return new Microsoft.Xna.Framework.Vector2(P2.X, P2.Y);
        }

        public Camera Camera;
        public XnaResources Soup;

        /// <summary>
        /// Only the sprite batch is released here; the device, camera and resources are left alone.
        /// </summary>
        public void Dispose()
        {
            if (spriteBatch != null)
            {
                spriteBatch.Dispose();
                spriteBatch = null;
            }
        }


        public IntPtr Handle;
    }
}
