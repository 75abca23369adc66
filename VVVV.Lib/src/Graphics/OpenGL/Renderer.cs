/*
 * Opens an OpenTK native window with its own OpenGL context and draws a Layer into it each time
 * the Render node runs. The constructor creates the context, makes it current, sets vsync,
 * viewport, clear colour and alpha blending, then hooks an Alt+Enter fullscreen toggle. Update
 * stores the layer, colour, matrices and clear flag, pumps window events, then renders: clear, a
 * centred pixel-unit orthographic projection, the layer's draw and a buffer swap. A resize redraws
 * the stored layer at the new size. Dispose raises Disposing before the context is destroyed, so
 * resource providers subscribed to it can free their GL objects while it still exists.
 */
using System;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

using VVVV.Core;
using VVVV.Lib.ResourceManagement;

namespace VVVV.Lib.Graphics.OpenGL
{
	public class Renderer : NativeWindow, IContext
	{
		/// <summary>
		/// Created hidden during static initialisation of the class, so a Renderer with a GL
		/// context exists even when no window is shown.
		/// </summary>
		public static readonly Renderer Default = new Renderer(false);
		
		public Renderer() : this(true) {}
		
		public Renderer(bool visible)
			: this(1120, 30, 256, 256, GraphicsMode.Default, "Renderer (OpenGL)", GameWindowFlags.Default, DisplayDevice.Default, 1, 0, GraphicsContextFlags.Default, null, visible)
		{
		}
		
		private readonly GraphicsContext FGraphicsContext;
		
		/// <summary>
		/// Opaque black (0, 0, 0, 1) until the first Update replaces it.
		/// </summary>
		private Vector4 BackgroundColor = Vector4.UnitW;
		private bool Clear;
		private Layer FLayer;
		
		/// <summary>
		/// On any failure after the native window exists, the graphics context, if made, and the
		/// window are disposed and the exception rethrown.
		/// </summary>
		public Renderer(int x, int y, int width, int height, GraphicsMode mode, string title, GameWindowFlags options, DisplayDevice device, int major, int minor, GraphicsContextFlags flags, IGraphicsContext sharedContext, bool visible)
			: base(x, y, width, height, title, options, mode ?? GraphicsMode.Default, device ?? DisplayDevice.Default)
		{
			try
			{
				ViewMatrix = Matrix4.Identity;
				ProjectionMatrix = Matrix4.Identity;
				
				// The context is created for this window and made current before LoadAll, so the
				// GL entry points are loaded against it.
				FGraphicsContext = new GraphicsContext(mode ?? GraphicsMode.Default, WindowInfo, major, minor, flags);
				FGraphicsContext.MakeCurrent(WindowInfo);
				FGraphicsContext.LoadAll();
				// An interval of 1 makes each swap wait for one vertical retrace.
				FGraphicsContext.SwapInterval = 1;
				
				SetupViewport();
				
				GL.ClearColor(BackgroundColor.X, BackgroundColor.Y, BackgroundColor.Z, BackgroundColor.W);
				GL.Clear(ClearBufferMask.ColorBufferBit);
				
				// Alpha blending: result = src * srcAlpha + dst * (1 - srcAlpha); for example,
				// white at alpha 0.5 over black gives 0.5 grey. It is set once here and stays on
				// unless a layer changes it.
				GL.Enable(EnableCap.Blend);
				GL.BlendEquation(BlendEquationMode.FuncAdd);
				GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
				
				Visible = visible;
				FGraphicsContext.SwapBuffers();
				
				// The key handler goes on the first keyboard device only, if there is one.
				var keyboard = InputDriver.Keyboard.FirstOrDefault();
				if (keyboard != null) keyboard.KeyDown += HandleKeyDown;
			}
			catch (Exception)
			{
				if (FGraphicsContext != null) FGraphicsContext.Dispose();
				base.Dispose();
				throw;
			}
		}
		
		public Matrix4 ViewMatrix { get; private set; }
		public Matrix4 ProjectionMatrix { get; private set; }
		
		[Node]
		public static Matrix4 GetView(Renderer renderer)
		{
			return renderer.ViewMatrix;
		}
		
		[Node]
		public static Matrix4 GetProjection(Renderer renderer)
		{
			return renderer.ProjectionMatrix;
		}
		
		private void HandleKeyDown(object sender, KeyboardKeyEventArgs e)
		{
			var keyboard = sender as KeyboardDevice;
			
			// Both keys are read from the device's current state when a key goes down, so pressing
			// them in either order toggles between fullscreen and normal.
			if (keyboard[Key.AltLeft] && keyboard[Key.Enter])
			{
				WindowState = WindowState == WindowState.Fullscreen ? WindowState.Normal : WindowState.Fullscreen;
			}
		}
		
		public override void Dispose()
		{
			var disposing = Disposing;
			if (disposing != null)
			{
				disposing(this, EventArgs.Empty);
			}
			
			if (FGraphicsContext != null) FGraphicsContext.Dispose();
			
			base.Dispose();
		}

		public IGraphicsContext GraphicsContext
		{
			get { return FGraphicsContext; }
		}
		
		[Node(Name = "Render", AutoEvaluate = true)]
		public void Update(Layer layer, Vector4 backgroundColor, Matrix4 view, Matrix4 projection, bool clear = true)
		{
			// Pumps window events before drawing so resizes and key presses are applied in the
			// same frame. The inputs are stored first, so a resize raised there draws this frame.
			FLayer = layer;
			ViewMatrix = view;
			ProjectionMatrix = projection;
			Clear = clear;
			BackgroundColor = backgroundColor;
			
			ProcessEvents();
			
			// Rendering runs only while the native window exists; after the window closes, Update
			// still stores its inputs.
			if (Exists) Render(layer);
		}
		
		private void Render(Layer layer)
		{
			// Needed when another context, such as another Renderer's, was made current on this
			// thread since this one last drew.
			if (!FGraphicsContext.IsCurrent)
			{
				FGraphicsContext.MakeCurrent(WindowInfo);
			}
			
			// With clear off, only depth is reset, so colour from earlier frames stays while depth
			// testing starts fresh.
			if (Clear)
			{
				GL.ClearColor(BackgroundColor.X, BackgroundColor.Y, BackgroundColor.Z, BackgroundColor.W);
				GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
			}
			else
			{
				GL.Clear(ClearBufferMask.DepthBufferBit);
			}
			
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadIdentity();
			var width = ClientSize.Width;
			var height = ClientSize.Height;
			// Integer division: a 256x256 client area gives -128..128 on both axes, one unit per
			// pixel, with the origin at the window centre; an odd width of 257 also gives
			// -128..128.
			GL.Ortho(-width / 2, width / 2, -height / 2, height / 2, -1, 1);
			
			GL.MatrixMode(MatrixMode.Modelview);
			GL.LoadIdentity();
			
			layer.Draw(this);
			
			FGraphicsContext.SwapBuffers();
		}
		
		/// <summary>
		/// Redraws the layer of the current or last Update at the new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			SetupViewport();
			Render(FLayer);
			
			base.OnResize(e);
		}
		
		protected override void OnKeyDown(KeyboardKeyEventArgs e)
		{
			// Escape only leaves fullscreen; toggling into fullscreen is done by the device key
			// handler.
			if (e.Key == Key.Escape)
			{
				WindowState = WindowState.Normal;
			}
				
			base.OnKeyDown(e);
		}
		
		private void SetupViewport()
		{
			// Making the context current first ensures that the viewport is set on this window's
			// context.
			FGraphicsContext.MakeCurrent(WindowInfo);
			GL.Viewport(ClientSize);
		}

		#region IDisposable
		
		public event EventHandler Disposing;
		
		#endregion
	}
}
