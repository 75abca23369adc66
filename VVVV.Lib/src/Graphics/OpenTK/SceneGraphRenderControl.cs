/*
 * A WinForms GL control that draws a scene through an OpenTKRenderEngine built on its own context.
 * Update only stores the scene and clear colour and invalidates. OnPaint does the rendering: it
 * makes the context current, passes the clear colour to the engine, renders and swaps buffers.
 * Resizing recomputes the engine's viewport size and invalidates again, and disposing the control
 * disposes the engine.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using System.Reactive.Subjects;
using System.Reactive;
using System.Reactive.Linq;
using VVVV.Lib.Graphics;

using VVVV.Lib.Graphics.OpenTK;

namespace VVVV.Lib.Graphics.OpenTK
{
	public class SceneGraphRenderControl : GLControl
	{
		private SceneElement scene;
		private OpenTKRenderEngine renderengine;
		private OpenTKResources soup;
		private Color4 ClearColor;

		/// <summary>
		/// An empty group, drawn whenever no scene has been supplied.
		/// </summary>
		private readonly SceneElement defaultScene = new GroupSceneElement();

		protected override void Dispose(bool disposing)
		{
			if (renderengine != null)
			{
				renderengine.Dispose();
				renderengine = null;
			}

			base.Dispose(disposing);
		}

		public void InitializeComponent()
		{
			this.SuspendLayout();

			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Name = "glControl";
			this.Resize += new System.EventHandler(this.glControl_Resize);

			this.ResumeLayout(false);
		}

		public SceneGraphRenderControl()
		{
			InitializeComponent();

			// The engine is bound to this control's context, which must exist once
			// InitializeComponent has run.
			renderengine = new OpenTKRenderEngine(this.Context);
			renderengine.Handle = this.Handle;

			renderengine.Camera = new Camera();

			// Sets the viewport size before the first paint so Render has a size to use.
			UpdateContextSize();

			soup = new OpenTKResources(this.Context);

			renderengine.Soup = soup;
		}

		/// <summary>
		/// Exposed as a node named Render; each call schedules a repaint rather than drawing
		/// immediately.
		/// </summary>
		[VVVV.Core.Node(Name = "Render")]
		public void Update(SceneElement scene, Color4 clearColor)
		{
			this.Visible = true;

			this.ClearColor = clearColor;

			// A null scene falls back to the empty default group.
			this.scene = scene ?? defaultScene;

			this.Invalidate();
		}

		/// <summary>
		/// Rounds an odd size down to even, e.g. a width of 801 becomes 800, while 600 stays 600.
		/// </summary>
		private static Func<int, int> ensureEven = x => (x % 2 == 0) ? x : x - 1;
		private void UpdateContextSize()
		{
			renderengine.Context.Width = ensureEven(this.ClientSize.Width);
			renderengine.Context.Height = ensureEven(this.ClientSize.Height);
		}

		private void glControl_Resize(object sender, EventArgs e)
		{
			// The context must be current before any GL-side state changes for this control.
			this.MakeCurrent();

			UpdateContextSize();

			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			this.MakeCurrent();

			renderengine.ClearColor = ClearColor;
			// Before the first Update, the empty default scene is drawn.
			renderengine.Render(scene ?? defaultScene);

			// Presents the frame drawn into the back buffer.
			this.Context.SwapBuffers();
		}
	}
}
