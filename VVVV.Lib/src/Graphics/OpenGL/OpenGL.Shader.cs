using System;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.ResourceManagement;


namespace VVVV.Lib.Graphics.OpenGL
{
	public abstract class ShaderResource : Resource
	{
		/// <summary>
		/// The shader is compiled at once, so a GL context must be current when this is
		/// constructed. A compile error throws InvalidOperationException with the compiler's log.
		/// </summary>
		public ShaderResource(Renderer renderer, string code, ShaderType type)
		{
			Context = renderer;
			Code = code;
			Type = type;
			
			Handle = GL.CreateShader(type);
			GL.ShaderSource(Handle, code);
			GL.CompileShader(Handle);
			var infoLog = GL.GetShaderInfoLog(Handle).Trim();
			// A shader that fails to compile is deleted and its log reported.
			int compiled;
			GL.GetShader(Handle, ShaderParameter.CompileStatus, out compiled);
			if (compiled == 0)
			{
				GL.DeleteShader(Handle);
				throw new InvalidOperationException(infoLog);
			}
		}
		
		public Renderer Context { get; private set; }
		public int Handle { get; private set; }
		public string Code { get; private set; }
		public ShaderType Type { get; private set; }
		
		protected override void Dispose(bool disposing)
		{
			GL.DeleteShader(Handle);
		}
	}
	
	/// <summary>
	/// Builds one shader resource per renderer from the current code.
	/// </summary>
	public abstract class ShaderProvider<TShaderResource> : ResourceProvider<Renderer, TShaderResource>
		where TShaderResource : ShaderResource
	{
		private string FCode;

		protected sealed override TShaderResource CreateResource(Renderer context)
		{
			return CreateShaderResource(context, FCode);
		}

		protected abstract TShaderResource CreateShaderResource(Renderer renderer, string code);

		public string Code
		{
			get { return FCode; }
			set
			{
				// Changing the code drops every resource built so far, so each one is rebuilt from
				// the new code.
				if (FCode != value)
				{
					FCode = value;
					CleanUpAll();
				}
			}
		}
	}
}
