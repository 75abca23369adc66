/*
 * Implements RenderEngine on an OpenTK context. Render sets the viewport from the RenderContext
 * size, clears to ClearColor and hands itself to the scene element, which calls back into Draw for
 * its geometry. Draw takes the per-context quad buffer and Effect from the geometry and effect
 * objects, sets a fixed view and projection, points attribute 0 at the bound buffer and draws four
 * vertices as one quad. GeometryResource is the base type for such per-context resources.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using OpenTK.Platform;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using VVVV.Lib.Graphics;
using System.Reactive;
using VVVV.Lib.Graphics.OpenTK;

namespace VVVV.Lib.Graphics.OpenTK
{
	public class OpenTKRenderEngine : RenderEngine, IDisposable
	{
		public IGraphicsContext GraphicsContext { get; private set; }

		public Camera Camera;

		public OpenTKResources Soup;

		public IntPtr Handle;

		public OpenTKRenderEngine(IGraphicsContext graphicsContext)
			: base(graphicsContext)
		{
			GraphicsContext = graphicsContext;

			Context = new RenderContext();
		}

		public override void Render(SceneElement sceneElement)
		{
			GL.Viewport(new Size(Context.Width, Context.Height));

			GL.ClearColor(ClearColor);

			GL.Clear(ClearBufferMask.ColorBufferBit);

			sceneElement.Render(this);
		}

		public override void Draw(Geometry geometry, VVVV.Lib.Graphics.Effect effect)
		{
			GL.Disable(EnableCap.Texture2D);
			GL.Disable(EnableCap.Blend);

			// Only a QuadGeometryResource is drawn; any other resource type makes gr null, and
			// Bind then throws.
			QuadGeometryResource gr = geometry.OpenTK[GraphicsContext] as QuadGeometryResource;

			gr.Bind();

			Effect ef = effect.OpenTK[GraphicsContext];
			ef.View = Matrix4.Identity;

			// On its own this matrix scales x and y by 2, so the quad's corners at ±0.5 land on
			// ±1, the edges of clip space.
			Matrix4 orthographicProjection =
			new Matrix4(
				2, 0, 0, 0,
				0, 2, 0, 0,
				0, 0, 1, 0,
				0, 0, 0, 1);

			ef.Projection = orthographicProjection;

			GL.PushMatrix();

			GL.EnableVertexAttribArray(0);
			GL.BindAttribLocation(ef.shaderProgramHandle, 0, "in_position");
			// Three floats per vertex, a stride of Vector3.SizeInBytes (12 bytes) and an offset of
			// 0 into the buffer that gr.Bind left bound.
			GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, Vector3.SizeInBytes, 0);

			GL.DrawArrays(BeginMode.Quads, 0, 4);

			GL.PopMatrix();

			// Unbinds the array buffer so no later call reads the quad buffer by accident.
			GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
		}

		public override void DrawText(string text, Matrix4 transform, Color4 color, string font)
		{
		}

		public void Dispose()
		{

		}
	}

	public class GeometryResource : IDisposable
	{
		public IGraphicsContext GraphicsContext { get; protected set; }

		public GeometryResource(IGraphicsContext graphicsContext)
		{
			this.GraphicsContext = graphicsContext;
		}

		/// <summary>
		/// Holds nothing itself; a resource that owns GL objects overrides this to delete them.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
