/*
 * Declares that a resource context exposes its OpenTK graphics context.
 */
using OpenTK;
using OpenTK.Graphics;


namespace VVVV.Lib.ResourceManagement
{
	public partial interface IContext
	{
		IGraphicsContext GraphicsContext { get; }
	}
}
