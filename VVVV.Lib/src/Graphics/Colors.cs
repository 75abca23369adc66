/*
 * Packs four float channels into an OpenTK Color4, with alpha defaulting to 1.
 */
using VVVV.Core;
using OpenTK.Graphics;
using System.Drawing;

namespace VVVV.Lib.Graphics
{
	public static class Colors
	{
		public static Color4 ColorJoin(float r, float g, float b, float a = 1.0f)
		{
			return new Color4(r, g, b, a);
		}
		
	}
}
