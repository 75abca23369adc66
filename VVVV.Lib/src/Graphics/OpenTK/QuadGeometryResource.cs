/*
 * Owns one GL array buffer holding a quad one unit wide, centred on the origin. The constructor
 * uploads the four corners and compares the size GL reports with the size sent, Bind makes the
 * buffer current for a draw, and Dispose deletes it.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;

namespace VVVV.Lib.Graphics.OpenTK
{
	public class QuadGeometryResource : GeometryResource
	{
		public int Handle;

		private Vector3[] Vertices;

		public QuadGeometryResource(IGraphicsContext graphicsContext)
			: base(graphicsContext)
		{
			GL.GenBuffers(1, out Handle);
			GL.BindBuffer(BufferTarget.ArrayBuffer, Handle);

			Vertices = new Vector3[4];

			// Corners run bottom-left, top-left, top-right, bottom-right, the order that Draw's
			// four-vertex quad consumes.
			Vertices[0] = new Vector3(-0.5f, -0.5f, 0.0f);
			Vertices[1] = new Vector3(-0.5f, 0.5f, 0.0f);
			Vertices[2] = new Vector3(0.5f, 0.5f, 0.0f);
			Vertices[3] = new Vector3(0.5f, -0.5f, 0.0f);

			// Four Vector3 values of 12 bytes each, so 48 bytes are uploaded.
			GL.BufferData(BufferTarget.ArrayBuffer, new IntPtr(Vertices.Length * BlittableValueType.StrideOf(Vertices)), Vertices, BufferUsageHint.StaticDraw);

			int size;

			GL.GetBufferParameter(BufferTarget.ArrayBuffer, BufferParameterName.BufferSize, out size);

			// If GL reports any size other than the 48 bytes sent, construction fails instead of
			// leaving a partly filled buffer.
			if (Vertices.Length * BlittableValueType.StrideOf(Vertices) != size)
			{
				throw new ApplicationException("Vertex data not uploaded correctly");
			}

			// Unbinding leaves no buffer bound once construction returns.
			GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
		}

		public void Bind()
		{
			GL.BindBuffer(BufferTarget.ArrayBuffer, Handle);

			// Sets the fixed-function vertex pointer as well, with the same stride and offset 0
			// into this buffer.
			GL.VertexPointer(3, VertexPointerType.Float, BlittableValueType.StrideOf(Vertices), new IntPtr(0));
		}

		public override void Dispose()
		{
			GL.DeleteBuffers(1, ref Handle);
		}
	}
}
