/*
 * Creates GL textures per renderer through a factory function that TextureProvider holds.
 * TextureResource generates and binds a texture, fills it by target kind, then unbinds it. Only
 * Texture2D is handled; it uploads a fixed bitmap file read from the working directory. Activate
 * rebinds the texture for drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.Graphics.OpenGL;
using VVVV.Lib.ResourceManagement;

namespace VVVV.Lib.Graphics.OpenGL
{
	public class TextureProvider : ResourceProvider<Renderer, TextureResource>
	{
		private readonly Func<Renderer, TextureResource> FTextureConstructor;
		
		public TextureProvider(Func<Renderer, TextureResource> textureConstructor)
		{
			FTextureConstructor = textureConstructor;
		}
		
		protected override TextureResource CreateResource(Renderer context)
		{
			return FTextureConstructor(context);
		}
	}
	
	public class TextureResource : Resource
	{
		public TextureResource(IGraphicsContext gc, TextureTarget target)
		{
			Target = target;
			FHandle = GL.GenTexture();
			
			GL.BindTexture(Target, FHandle);
			
			switch (Target)
			{
			case TextureTarget.Texture2D:
				var file = Bitmap.FromFile("lena.bmp");
				// Copying into a new Bitmap lets the image loaded from the file be disposed right
				// away, which releases the file.
				var image = new Bitmap(file);
				file.Dispose();
				// Locking as 32bppArgb gives bytes in blue, green, red, alpha order in memory,
				// which is why the upload below declares Bgra.
				var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				
				GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
				              OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
				
				image.UnlockBits(data);
				image.Dispose();
				
				// Nearest filtering for minification avoids a mipmap filter, so this single-level
				// texture is complete without generated mipmaps.
				GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
				GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
				break;
			default:
				throw new NotSupportedException();
			}
			
			// Unbinding leaves target binding 0 in place rather than this texture.
			GL.BindTexture(Target, 0);
		}
		
		protected override void Dispose(bool disposing)
		{
			GL.DeleteTexture(FHandle);
		}
		
		public void Activate()
		{
			GL.BindTexture(Target, FHandle);
		}
		
		private readonly int FHandle;
		public int Handle
		{
			get { return FHandle; }
		}
		
		public TextureTarget Target { get; private set; }
	}
}
