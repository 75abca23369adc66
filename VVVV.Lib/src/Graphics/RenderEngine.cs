/*
 * Abstract base for render back-ends. Render starts a frame, and a scene element draws by calling
 * Draw and DrawText on whichever engine renders it. The device object and clear colour are kept
 * for subclasses.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using VVVV.Lib.Graphics.OpenTK;
using System.Drawing;

namespace VVVV.Lib.Graphics
{
	public abstract class RenderEngine
	{
		/// <summary>
		/// Subclasses create the RenderContext; the control writes its width and height.
		/// </summary>
		public RenderContext Context { get; protected set; }

		public abstract void Render(SceneElement sceneElement);
		public abstract void DrawText(string text, Matrix4 transform, Color4 color, string font);
		public abstract void Draw(Geometry geometry, Effect effect);

		public object Device { get; private set; }

		public Color4 ClearColor { get; set; }

		public RenderEngine(object device)
		{
			this.Device = device;
		}
	}

}
