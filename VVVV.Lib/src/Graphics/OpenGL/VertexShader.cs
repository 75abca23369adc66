using System;

using VVVV.Lib.Graphics.OpenGL;
using VVVV.Lib.ResourceManagement;


namespace VVVV.Lib.Graphics.OpenGL
{
	/// <summary>
	/// Represents a single (immutable) vertex shader.
	/// </summary>
	public class VertexShader : ResourceActor<ShaderProgramResource, VertexShaderProvider>
	{
		/// <summary>
		/// Wraps the default provider with no activation of its own.
		/// </summary>
		public static readonly VertexShader Default = new DefaultVertexShader();
		
		private class DefaultVertexShader : VertexShader
		{
			public DefaultVertexShader() : base(VertexShaderProvider.Default) {}
		}
		
		/// <summary>
		/// The activation runs on the linked program that this shader is part of.
		/// </summary>
		public VertexShader(VertexShaderProvider source, Action<ShaderProgramResource> activate = null) : base(source, activate) {}
	}
}
