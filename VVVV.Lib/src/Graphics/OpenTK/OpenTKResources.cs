/*
 * Holds no state; its constructor accepts a graphics context and discards it.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.Graphics.OpenTK;

namespace VVVV.Lib.Graphics.OpenTK
{
	public class OpenTKResources
	{
		public OpenTKResources(IGraphicsContext graphicsDevice)
		{
		}
	}
}
