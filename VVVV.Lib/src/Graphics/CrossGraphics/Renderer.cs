/*
 * Two node classes, each of which opens a 512 by 512 WPF window holding a Canvas, draws into it
 * through XamlGraphics on every Update, and forwards mouse and keyboard events to whatever the
 * last Update supplied. Update stores its scene input in fields. Between BeginDrawing and
 * EndDrawing it then fills the canvas with a background color and renders the scene at the
 * canvas's current size. The event handlers read those fields later, so input reaches only the
 * most recent element and is dropped while none is set. Renderer uses one ISceneElement for
 * drawing and input, whereas Renderer2 asks an ISceneElement2 for a separate layer, mouse handler
 * and keyboard handler.
 */
using System;
using CrossGraphics;
using VVVV.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OpenTK;
using VVVV.Core.Logging;
using VVVV.Utils.Input;

namespace VVVV.Lib.Graphics.CrossGraphics
{
	[Node]
	public class Renderer : IDisposable
	{		
		/// <summary>
		/// Creates and shows the window at once, at screen position 1200, 100. Mouse events are
		/// hooked on the canvas, which is also passed to each mouse notification conversion. Text
		/// and key events are hooked on the window itself.
		/// </summary>
		public Renderer()
		{
			window = new System.Windows.Window();
			window.Left = 1200;
			window.Top = 100;
			window.Width = 512;
			window.Height = 512;
			canvas = new System.Windows.Controls.Canvas();
			graphics = new XamlGraphics(canvas);
			window.Content = canvas;
			window.Show();
			
			canvas.MouseDown += canvas_MouseDown;
			canvas.MouseMove += canvas_MouseMove;
			canvas.MouseUp += canvas_MouseUp;
			canvas.MouseWheel += canvas_MouseWheel;
			window.TextInput += canvas_TextInput;
			window.KeyDown += canvas_KeyDown;
			window.KeyUp += canvas_KeyUp;
		}

		/// <summary>
		/// Each input handler forwards a converted notification to sceneElement when one is set.
		/// The call is wrapped in DebugHelpers.CatchAndLog along with the DebugInputEvents flag and
		/// a label naming the event.
		/// </summary>
		void canvas_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnKeyUp(e.ToKeyUpNotification());
			                         	}
			                         	
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key up");
		}

		void canvas_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnKeyDown(e.ToKeyDownNotification());
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key down");
		}

		void canvas_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnKeyPress(e.ToKeyPressNotification());
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key press");
		}
		/// <summary>
		/// These three are created together in the constructor: graphics draws into canvas, and
		/// canvas is the window's content.
		/// </summary>
		System.Windows.Window window;
		XamlGraphics graphics;
		System.Windows.Controls.Canvas canvas;
		
		/// <summary>
		/// Only closes the window; the event subscriptions and graphics are not released here.
		/// </summary>
		public void Dispose()
		{
			window.Close();
		}

		void canvas_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnMouseWheel(e.ToMouseWheelNotification(canvas));
			                         	}
			                         },
			                         DebugInputEvents,
			                         "CrossGraphics Renderer - on mouse wheel");
		}

		void canvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnMouseUp(e.ToMouseUpNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse up");
		}

		void canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnMouseMove(e.ToMouseMoveNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse move");
		}

		void canvas_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (sceneElement != null)
			                         	{
			                         		sceneElement.OnMouseDown(e.ToMouseDownNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse down");
		}

		/// <summary>
		/// Set by Update and read by the input handlers. It stays null until the first Update, and
		/// input arriving before then is ignored.
		/// </summary>
		private ISceneElement sceneElement;

        private static bool DebugInputEvents;
		
		[Node(AutoEvaluate = true)]
		public void Update(ISceneElement sceneElement, global::CrossGraphics.Color backgroundColor = null)
		{
			// Stored before drawing, so input already goes to the new element even if its Render
			// throws.
			this.sceneElement = sceneElement;
			graphics.BeginDrawing();
			// EndDrawing sits in finally so that every BeginDrawing is closed, even when the
			// background fill or Render throws.
			try
			{
				// Inside this namespace, CrossGraphics.Colors resolves to
				// VVVV.Lib.Graphics.CrossGraphics.Colors, so a null backgroundColor becomes its
				// White (255, 255, 255). For the same reason, the parameter type needs global:: to
				// reach the library's Color.
				backgroundColor = backgroundColor ?? CrossGraphics.Colors.White;

                Vector2 graphicsSize;
                // Uses the canvas's laid-out size, which is 0 by 0 until WPF's first layout pass,
                // so the background and scene cover the area the window currently gives the
                // canvas.
                System.Windows.Size renderSize = canvas.RenderSize;
                graphicsSize = new Vector2((float)renderSize.Width, (float)renderSize.Height);
				graphics.BeginEntity(this);
				graphics.SetColor(backgroundColor);
				// The background is filled first so the scene renders over it.
				graphics.FillRect(0, 0, graphicsSize.X, graphicsSize.Y);
				if (sceneElement != null)
                {
                    sceneElement.Render(graphics, graphicsSize);
				}
			}
			finally
			{
				graphics.EndDrawing();
			}
		}
	}
	
	/// <summary>
	/// Same window, canvas and drawing setup as Renderer, except that drawing, mouse input and
	/// keyboard input go to three separate objects taken from an ISceneElement2.
	/// </summary>
	[Node]
	public class Renderer2 : IDisposable
	{
		/// <summary>
		/// Same placement, size and event wiring as Renderer's constructor.
		/// </summary>
		public Renderer2()
		{
			window = new System.Windows.Window();
			window.Left = 1200;
			window.Top = 100;
			window.Width = 512;
			window.Height = 512;
			canvas = new System.Windows.Controls.Canvas();
			graphics = new XamlGraphics(canvas);
			window.Content = canvas;
			window.Show();
			
			canvas.MouseDown += canvas_MouseDown;
			canvas.MouseMove += canvas_MouseMove;
			canvas.MouseUp += canvas_MouseUp;
			canvas.MouseWheel += canvas_MouseWheel;
			window.TextInput += canvas_TextInput;
			window.KeyDown += canvas_KeyDown;
			window.KeyUp += canvas_KeyUp;
		}
		
		/// <summary>
		/// Keyboard handlers forward to keyboardHandler and mouse handlers to mouseHandler. Each
		/// does nothing while its target is null, inside the same CatchAndLog wrapping as Renderer.
		/// </summary>
		void canvas_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (keyboardHandler != null)
			                         	{
			                         		keyboardHandler.OnKeyUp(e.ToKeyUpNotification());
			                         	}
			                         	
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key up");
		}
		
		void canvas_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (keyboardHandler != null)
			                         	{
			                         		keyboardHandler.OnKeyDown(e.ToKeyDownNotification());
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key down");
		}
		
		void canvas_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (keyboardHandler != null)
			                         	{
			                         		keyboardHandler.OnKeyPress(e.ToKeyPressNotification());
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on key press");
		}
		System.Windows.Window window;
		XamlGraphics graphics;
		System.Windows.Controls.Canvas canvas;
		/// <summary>
		/// All three are replaced together on every Update, so drawing and input always come from
		/// the same scene element.
		/// </summary>
		private IRenderable layer;
		private IMouseSensitive mouseHandler;
		private IKeyboardSensitive keyboardHandler;
		
		public void Dispose()
		{
			window.Close();
		}
		
		void canvas_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (mouseHandler != null)
			                         	{
			                         		mouseHandler.OnMouseWheel(e.ToMouseWheelNotification(canvas));
			                         	}
			                         },
			                         DebugInputEvents,
			                         "CrossGraphics Renderer - on mouse wheel");
		}
		
		void canvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (mouseHandler != null)
			                         	{
			                         		mouseHandler.OnMouseUp(e.ToMouseUpNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse up");
		}
		
		void canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (mouseHandler != null)
			                         	{
			                         		mouseHandler.OnMouseMove(e.ToMouseMoveNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse move");
		}
		
		void canvas_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DebugHelpers.CatchAndLog(() =>
			                         {
			                         	if (mouseHandler != null)
			                         	{
			                         		mouseHandler.OnMouseDown(e.ToMouseDownNotification(canvas));
			                         	}
			                         }, DebugInputEvents, "CrossGraphics Renderer - on mouse down");
		}

        private static bool DebugInputEvents;
		
		[Node(AutoEvaluate = true)]
		public void Update(ISceneElement2 sceneElement, global::CrossGraphics.Color backgroundColor = null)
		{
			// The three objects are fetched again on each Update, so a scene element can change
			// its layer and handlers between frames. A null element clears all three, which stops
			// both input and scene drawing.
			if (sceneElement != null)
			{
				this.layer = sceneElement.GetLayer();
				this.mouseHandler = sceneElement.GetMouseHandler();
				this.keyboardHandler = sceneElement.GetKeyboardHandler();
			}
			else
			{
				this.layer = null;
				this.mouseHandler = null;
				this.keyboardHandler = null;
			}
			
			// Same drawing sequence as Renderer.Update, with the layer taking the place of the
			// scene element.
			graphics.BeginDrawing();
			try
			{
				backgroundColor = backgroundColor ?? CrossGraphics.Colors.White;

                Vector2 graphicsSize;
                System.Windows.Size renderSize = canvas.RenderSize;
                graphicsSize = new Vector2((float)renderSize.Width, (float)renderSize.Height);
				graphics.BeginEntity(this);
				graphics.SetColor(backgroundColor);
				graphics.FillRect(0, 0, graphicsSize.X, graphicsSize.Y);
				if (layer != null)
                {
                    layer.Render(graphics, graphicsSize);
				}
			}
			finally
			{
				graphics.EndDrawing();
			}
		}
	}
}
