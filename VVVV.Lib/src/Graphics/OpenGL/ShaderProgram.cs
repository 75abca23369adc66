/*
 * Links compiled shader resources into a GL program, caches uniform locations, and builds programs
 * per renderer through ShaderProgramProvider. The provider fetches the vertex and fragment
 * resources from its two shader providers. It discards its own programs when either shader
 * provider raises DisposingResources, so the next request relinks from fresh shaders.
 * ShaderProgram pairs a provider with the action that makes its program current.
 */
using System;
using System.Collections.Generic;

using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.ResourceManagement;
using VVVV.Lib.Graphics.OpenGL;


namespace VVVV.Lib.Graphics.OpenGL
{
	/// <summary>
	/// Represents a linked shader program consisting of a VS, an optional GS and a FS.
	/// </summary>
	public class ShaderProgramResource : Resource
	{
		/// <summary>
		/// Any stage may be null. If all three are null, no GL program is created and Handle throws
		/// on access.
		/// </summary>
		public ShaderProgramResource(
			Renderer renderer,
			VertexShaderResource vertexShader,
			GeometryShaderResource geometryShader,
			FragmentShaderResource fragmentShader)
		{
			this.Renderer = renderer;
			this.VertexShader = vertexShader;
			this.GeometryShader = geometryShader;
			this.FragmentShader = fragmentShader;
			
			if (vertexShader != null || geometryShader != null || fragmentShader != null)
			{
				FHandle = GL.CreateProgram();
				
				if (vertexShader != null)
				{
					GL.AttachShader(FHandle.Value, vertexShader.Handle);
				}
				if (geometryShader != null)
				{
					GL.AttachShader(FHandle.Value, geometryShader.Handle);
				}
				if (fragmentShader != null)
				{
					GL.AttachShader(FHandle.Value, fragmentShader.Handle);
				}
				
				// Handle reads FHandle.Value, which was just set, so it is valid here.
				GL.LinkProgram(Handle);
				
				// The log is read before the status check so that a failed link can report it
				// after the program is deleted.
				var message = GL.GetProgramInfoLog(Handle).Trim();
				// A program that fails to link is deleted and its log reported.
				int linked;
				GL.GetProgram(Handle, GetProgramParameterName.LinkStatus, out linked);
				if (linked == 0)
				{
					GL.DeleteProgram(Handle);
					throw new InvalidOperationException(message);
				}
			}
		}
		
		/// <summary>
		/// Null when no program was created or after Dispose; this lets Dispose run more than once
		/// without deleting twice.
		/// </summary>
		private int? FHandle;
		/// <summary>
		/// Caches every queried name, including names that GL reports as -1. For example, a first
		/// call for "color" queries GL and stores the result, say 3. Later calls return 3 without a
		/// GL call, and an unknown name keeps returning -1.
		/// </summary>
		private readonly Dictionary<string, int> FUniformLocations = new Dictionary<string, int>();
		
		public Renderer Renderer { get; private set; }
		public VertexShaderResource VertexShader { get; private set; }
		public GeometryShaderResource GeometryShader { get; private set; }
		public FragmentShaderResource FragmentShader { get; private set; }
		
		public IGraphicsContext Context
		{
			get { return Renderer.GraphicsContext; }
		}
		
		public int GetUniformLocation(string name)
		{
			var result = -1;
			if (!FUniformLocations.TryGetValue(name, out result))
			{
				// The link check runs only on a cache miss, because a cached name already proves a
				// program existed.
				if (!FHandle.HasValue) throw new InvalidOperationException("Shader program hasn't been linked yet.");
				result = GL.GetUniformLocation(Handle, name);
				FUniformLocations.Add(name, result);
			}
			return result;
		}
		
		public int Handle
		{
			get { return FHandle.Value; }
		}
		
		/// <summary>
		/// Clearing the handle makes repeated disposal a no-op.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (FHandle != null)
			{
				GL.DeleteProgram(FHandle.Value);
				FHandle = null;
			}
		}
	}
	
	public class ShaderProgram : ResourceActor<ShaderProgramResource, ShaderProgramProvider>
	{
		public static readonly ShaderProgram Default = new DefaultShaderProgram();
		
		private class DefaultShaderProgram : ShaderProgram
		{
			/// <summary>
			/// The default program only needs to be made current, since the default shaders use no
			/// uniforms.
			/// </summary>
			private static readonly Action<ShaderProgramResource> ActivateProgram = p => GL.UseProgram(p.Handle);
			
			public DefaultShaderProgram() : base(ShaderProgramProvider.Default, ActivateProgram) {}
		}
		
		public ShaderProgram(ShaderProgramProvider provider, Action<ShaderProgramResource> activate = null) : base(provider, activate) {}
	}
	
	public class ShaderProgramProvider : ResourceProvider<Renderer, ShaderProgramResource>
	{
		/// <summary>
		/// Pairs the default vertex and fragment shader providers.
		/// </summary>
		public static readonly ShaderProgramProvider Default = new DefaultShaderProgramProvider();
		
		public VertexShaderProvider VertexShaderProvider { get; private set; }
		public FragmentShaderProvider FragmentShaderProvider { get; private set; }
		
		public ShaderProgramProvider(VertexShaderProvider vertexShaderProvider, FragmentShaderProvider fragmentShaderProvider)
		{
			this.VertexShaderProvider = vertexShaderProvider;
			this.FragmentShaderProvider= fragmentShaderProvider;
			
			// A subscription on both shader providers means a change to either shader's resources
			// also discards the linked programs built from them.
			vertexShaderProvider.DisposingResources += VertexShaderProvider_DisposingResources;
			fragmentShaderProvider.DisposingResources += FragmentShaderProvider_DisposingResources;
		}
		
		private void VertexShaderProvider_DisposingResources(object sender, EventArgs e)
		{
			CleanUpAll();
		}
		
		private void FragmentShaderProvider_DisposingResources(object sender, EventArgs e)
		{
			CleanUpAll();
		}
		
		protected override ShaderProgramResource CreateResource(Renderer context)
		{
			// The handles from GetResource are disposed once the program is built; the program
			// keeps references to the shader resources themselves.
			using (var vertexShader = VertexShaderProvider.GetResource(context))
			using (var fragmentShader = FragmentShaderProvider.GetResource(context))
			{
				return new ShaderProgramResource(context, vertexShader.Resource, null, fragmentShader.Resource);
			}
		}
		
		public override void Dispose()
		{
			// Unsubscribing before base disposal stops shader provider events from calling
			// CleanUpAll on this provider once it is disposed.
			VertexShaderProvider.DisposingResources -= VertexShaderProvider_DisposingResources;
			FragmentShaderProvider.DisposingResources -= FragmentShaderProvider_DisposingResources;
			base.Dispose();
		}
		
		private class DefaultShaderProgramProvider : ShaderProgramProvider
		{
			public DefaultShaderProgramProvider() : base(VVVV.Lib.Graphics.OpenGL.VertexShaderProvider.Default, VVVV.Lib.Graphics.OpenGL.FragmentShaderProvider.Default) {}
		}
	}
}
