/*
 * Converts hue, saturation and lightness to RGB through VColor.HSLtoRGB and packs the result with
 * alpha into an OpenTK Vector4.
 */
using VVVV.Core;
using VVVV.Utils.VColor;
using OpenTK;

namespace VVVV.Lib
{
	public static class ColorNodes
	{
		[Node]
		public static Vector4 HSL(float hue, float saturation = 1.0f, float lightness = 0.5f, float alpha = 1.0f)
		{
			double r, g, b;
			VColor.HSLtoRGB(hue, saturation, lightness, out r, out g, out b);
			return new Vector4((float)r, (float)g, (float)b, alpha);
		}   
	}
}
