/*
 * Holds one shared Effect whose XNA resource is a BasicEffect built per device.
 */
using Microsoft.Xna;

namespace VVVV.Lib.Graphics
{
	public static class DummyEffects
	{
		public static readonly Effect JustWhite = new Effect() { XnaResourceCreator = device => new Microsoft.Xna.Framework.Graphics.BasicEffect(device) };
	}
}
