/*
 * Shares one XNA GraphicsDevice among all callers, using a reference count. The first AddRef
 * creates the device, and later calls return the same instance. The last Release disposes it and
 * raises DeviceDisposing when disposing is true. ResetDevice only grows the back buffer, raising
 * DeviceResetting before the change and DeviceReset after it.
 */
namespace VVVV.Lib.Graphics.Xna
{
	using System;
	using Microsoft.Xna.Framework.Graphics;
	using global::OpenTK;
	using global::OpenTK.Graphics;
	using System.Threading;
	
	internal class GraphicsDeviceService : IGraphicsDeviceService
	{
		
		public event EventHandler<EventArgs> DeviceCreated;
		public event EventHandler<EventArgs> DeviceDisposing;
		public event EventHandler<EventArgs> DeviceReset;
		public event EventHandler<EventArgs> DeviceResetting;
		
		static GraphicsDeviceService singletonInstance;
		static int referenceCount;
		private GraphicsDevice graphicsDevice;
		
		private GraphicsDeviceService(IntPtr windowHandle, int width, int height)
		{
			// Context sharing is switched on before the device is built, so OpenTK resources can
			// be shared across contexts.
			GraphicsContext.ShareContexts = true;
			
			graphicsDevice = new GraphicsDevice();
			// Sizes are clamped to at least 1, so a width of 0 becomes 1.
			graphicsDevice.PresentationParameters.BackBufferWidth = Math.Max(width, 1);
			graphicsDevice.PresentationParameters.BackBufferHeight = Math.Max(height, 1);
			graphicsDevice.PresentationParameters.BackBufferFormat = SurfaceFormat.Color;
			graphicsDevice.PresentationParameters.DepthStencilFormat = DepthFormat.Depth24;
			graphicsDevice.PresentationParameters.PresentationInterval = PresentInterval.Immediate;
			graphicsDevice.PresentationParameters.IsFullScreen = false;
		}
		
		public static GraphicsDeviceService AddRef(IntPtr windowHandle, int width, int height)
		{
			// Only the call that raises the count from 0 to 1 creates the instance. Later callers
			// get it as it is, and their width and height are ignored.
			if (Interlocked.Increment(ref referenceCount) == 1)
			{
				singletonInstance = new GraphicsDeviceService(windowHandle, width, height);
			}
			return singletonInstance;
		}
		
		public void Release(bool disposing)
		{
			// Acts only when the count falls to 0. Without disposing, the device reference is just
			// dropped and nothing is disposed.
			if (Interlocked.Decrement(ref referenceCount) == 0)
			{
				if (disposing)
				{
					if (DeviceDisposing != null) DeviceDisposing(this, EventArgs.Empty);
					graphicsDevice.Dispose();
				}
				
				graphicsDevice = null;
			}
		}
		
		public void ResetDevice(int width, int height)
		{
			if (DeviceResetting != null) DeviceResetting(this, EventArgs.Empty);
			// Width and height only grow. With a back buffer of 800, a request for 640 keeps 800,
			// while a request for 1024 gives 1024.
			graphicsDevice.PresentationParameters.BackBufferWidth = Math.Max(graphicsDevice.PresentationParameters.BackBufferWidth, width);
			graphicsDevice.PresentationParameters.BackBufferHeight = Math.Max(graphicsDevice.PresentationParameters.BackBufferHeight, height);
			if (DeviceReset != null) DeviceReset(this, EventArgs.Empty);
		}
		
		public GraphicsDevice GraphicsDevice {
			get { return graphicsDevice; }
		}
	}
}
