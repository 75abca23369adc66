/*
 * A Windows Forms window that draws a layer through Direct2D and forwards its mouse and keyboard
 * input. OnLoad creates a Direct3D 10.1 device and a swap chain for the 500 by 500 client area,
 * then wraps the swap chain in a Direct2DGraphics object. Each Update stores the current layer and
 * input handlers, clears and renders, and presents; the input overrides pass notifications to the
 * handlers from the latest Update. Update therefore needs OnLoad to have run first, and input that
 * arrives before the first Update is not forwarded.
 */
using System;
using System.Windows.Forms;

// OpenTK
using OpenTK;
using OpenTK.Graphics.OpenGL;

// SharpDX
using SharpDX;
using SharpDX.Windows;
using SharpDX.Direct3D10;
using SharpDX.DXGI;
using Device = SharpDX.Direct3D10.Device1;

// VVVV
using VVVV.Core;
using VVVV.Core.Interfaces;
using VVVV.Utils.VMath;
using VVVV.Utils.Input;

using CrossGraphics;


namespace VVVV.Lib.Graphics.CrossGraphics
{
    [NodeAttribute]
	public class Direct2DRenderer : RenderForm
	{
        private Device device;
        private SwapChain swapChain;
        private Direct2DGraphics graphics;
        private IRenderable layer;
        /// <summary>
        /// Set by each Update and read by the input overrides; while null, input of that kind is
        /// not forwarded.
        /// </summary>
        private IMouseSensitive mouseHandler;
        private IKeyboardSensitive keyboardHandler;

        public Direct2DRenderer()
		{
			this.Visible = true;
            this.Text = "Quad Engine";
            this.ShowIcon = false;
            this.AllowUserResizing = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

        protected override void OnLoad(EventArgs e)
        {
            // Set before the swap-chain description so the buffer size below matches the client
            // area.
            ClientSize = new System.Drawing.Size(500, 500);

            // One buffer, no multisampling, and Discard, which leaves the buffer undefined after
            // Present; Update clears it every frame, so nothing depends on old contents.
            var desc = new SwapChainDescription()
            {
                BufferCount = 1,
                ModeDescription = new ModeDescription(ClientSize.Width, ClientSize.Height, new Rational(60, 1), Format.R8G8B8A8_UNorm),
                IsWindowed = true,
                OutputHandle = Handle,
                SampleDescription = new SampleDescription(1, 0),
                SwapEffect = SwapEffect.Discard,
                Usage = Usage.RenderTargetOutput
            };
            
            // BgraSupport is the flag Direct3D 10.1 needs for Direct2D to draw onto its surfaces.
            Device.CreateWithSwapChain(DriverType.Hardware, DeviceCreationFlags.BgraSupport, desc, SharpDX.Direct3D10.FeatureLevel.Level_10_0, out device, out swapChain);
            
            graphics = new Direct2DGraphics(swapChain);

            // The base call comes last so that Load event handlers run with the device, swap chain
            // and graphics already in place.
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases what OnLoad created; a window that never loaded has none of it.
            if (disposing)
            {
                // The graphics wrapper is released before the swap chain and device it was built
                // on.
                if (graphics != null) graphics.Dispose();
                if (swapChain != null) swapChain.Dispose();
                if (device != null) device.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseHandler != null)
            {
                // The client size travels with the position so handlers can relate the point to
                // the window area; the base call afterwards still raises the form's own event.
                var notification = new MouseDownNotification(e.Location, ClientSize, e.Button);
                mouseHandler.OnMouseDown(notification);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseHandler != null)
            {
                var notification = new MouseMoveNotification(e.Location, ClientSize);
                mouseHandler.OnMouseMove(notification);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseHandler != null)
            {
                var notification = new MouseUpNotification(e.Location, ClientSize, e.Button);
                mouseHandler.OnMouseUp(notification);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseHandler != null)
            {
                var notification = new MouseWheelNotification(e.Location, ClientSize, e.Delta);
                mouseHandler.OnMouseWheel(notification);
            }
            base.OnMouseWheel(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (keyboardHandler != null)
            {
                var notification = new KeyDownNotification(e.KeyCode);
                keyboardHandler.OnKeyDown(notification);
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (keyboardHandler != null)
            {
                var notification = new KeyPressNotification(e.KeyChar);
                keyboardHandler.OnKeyPress(notification);
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            if (keyboardHandler != null)
            {
                var notification = new KeyUpNotification(e.KeyCode);
                keyboardHandler.OnKeyUp(notification);
            }
            base.OnKeyUp(e);
        }

        [NodeAttribute(AutoEvaluate = true)]
        public void Update(IRenderable layer, IMouseSensitive mouseHandler, IKeyboardSensitive keyboardHandler, global::CrossGraphics.Color backgroundColor = null)
        {
            // A closed window has released its swap chain, and the main loop may still call Update
            // once before it ends.
            if (IsDisposed) return;

            // Stored on every call so that input events between evaluations reach the handlers
            // from the latest Update.
            this.layer = layer;
            this.mouseHandler = mouseHandler;
            this.keyboardHandler = keyboardHandler;

            // The finally block pairs EndDrawing with this BeginDrawing and still presents when
            // Clear or Render throws.
            graphics.BeginDrawing();
            try
            {
                // A null background colour falls back to white.
                graphics.Clear(backgroundColor ?? Colors.White);
                if (layer != null)
                {
                    layer.Render(graphics, new global::OpenTK.Vector2(ClientSize.Width, ClientSize.Height));
                }
            }
            finally
            {
                graphics.EndDrawing();
                // A sync interval of 0 presents at once, without waiting for vertical blank.
                swapChain.Present(0, PresentFlags.None);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(500, 500);
            this.Name = "Direct2DRenderer";
            this.ResumeLayout(false);
        }
    }
}
