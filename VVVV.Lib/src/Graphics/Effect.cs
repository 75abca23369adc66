/*
 * Defines effects that hold one lazily made resource per device for each of two platforms, XNA and
 * OpenTK, each through its own provider keyed by device. The creators are set through write-only
 * properties or in constructors. ConstantEffect pushes one color and transform into every resource
 * its providers already hold.
 */
namespace VVVV.Lib.Graphics
{
	using System;
	using System.Drawing;
	using global::OpenTK;
	using global::OpenTK.Graphics;
	using Microsoft.Xna.Framework.Graphics;
	using VVVV.Lib.Graphics.Xna;
	
	public class Effect : ResourceProvider
	{
		public PlatformSpecificResourceProvider<GraphicsDevice, Microsoft.Xna.Framework.Graphics.Effect> XnaResourceProvider = new PlatformSpecificResourceProvider<GraphicsDevice, Microsoft.Xna.Framework.Graphics.Effect>();
		public PlatformSpecificResourceProvider<IGraphicsContext, OpenTK.Effect> OpenTK = new PlatformSpecificResourceProvider<IGraphicsContext, OpenTK.Effect>();
		public Func<GraphicsDevice, Microsoft.Xna.Framework.Graphics.Effect> XnaResourceCreator { set { XnaResourceProvider.ResourceCreator = value; } }
		public Func<IGraphicsContext, OpenTK.Effect> OpenTKResourceCreator { set { OpenTK.ResourceCreator = value; } }
		
		public Effect()
		{
			// The OpenTK side defaults to a fresh OpenTK.Effect per context, so subclasses usually
			// only need to set the XNA creator.
			OpenTK.ResourceCreator = device => new OpenTK.Effect(device);
		}
	}
	
	public class ConstantEffect : Effect
	{
		public ConstantEffect()
		{
			XnaResourceProvider.ResourceCreator = device => new BasicEffect(device);
		}
		
		public Effect Update(Color4 color, ref Matrix4 transform)
		{

			
			// Devices lists the provider's dictionary keys, so only resources that already exist
			// receive the new color and world matrix.
			foreach (var device in XnaResourceProvider.Devices)
			{
				var basicEffect = XnaResourceProvider[device] as BasicEffect;
				
				basicEffect.DiffuseColor = color.ToXnaVector3();
				basicEffect.World = transform.ToXnaMatrix();
			}
				
			foreach (var device in OpenTK.Devices)
			{
				var resource = OpenTK[device];
				
				resource.DiffuseColor = color;
				resource.World = transform;
			}

			// Returns the same instance, so the caller can hand it straight to a DrawElement after
			// updating it.
			return this;
		}
	}
	
	
	
}
