/*
 * Supplies fixed white and black CrossGraphics colors and maps an integer index onto
 * System.Drawing.KnownColor, copying its R, G, B and A into a CrossGraphics Color. FColorCache is
 * static, so all callers share it. It is keyed by KnownColor and handed to EnsureValue together
 * with the converting factory. White also serves as the renderers' default background.
 */
using OpenTK.Graphics;
using System.Collections.Generic;
using CrossGraphics;
using VVVV.Utils.VColor;
using VVVV.Core;

namespace VVVV.Lib.Graphics.CrossGraphics
{
	public static class Colors
	{
		public static readonly Color White = new Color(255, 255, 255);		
		public static readonly Color Black = new Color(0, 0, 0);		
		static Dictionary<System.Drawing.KnownColor, Color> FColorCache = new Dictionary<System.Drawing.KnownColor, Color>();
		
		[Node]
		public static Color ColorByIndex(int i)
		{
			return FColorCache.EnsureValue((System.Drawing.KnownColor)i, (c) =>
			                               {
			                               	var col = System.Drawing.Color.FromKnownColor(c);
			                               	return FromSystemDrawingColor(col);
			                               });
		}
		
		static Color FromSystemDrawingColor(System.Drawing.Color color)
		{
			return new Color(color.R, color.G, color.B, color.A);
		}
	}
}
