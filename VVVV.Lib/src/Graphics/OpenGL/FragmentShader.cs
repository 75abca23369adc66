/*
 * Pairs a fragment shader provider with an optional action that runs against a linked program;
 * LinkShaders runs it after the program is made current. Default wraps the default provider.
 */
using System;

using VVVV.Lib.Graphics.OpenGL;
using VVVV.Lib.ResourceManagement;


namespace VVVV.Lib.Graphics.OpenGL
{
	/// <summary>
	/// Represents a single (immutable) fragment shader.
	/// </summary>
	public class FragmentShader : ResourceActor<ShaderProgramResource, FragmentShaderProvider>
	{
		public static readonly FragmentShader Default = new DefaultFragmentShader();
		
		private class DefaultFragmentShader : FragmentShader
		{
			public DefaultFragmentShader() : base(FragmentShaderProvider.Default) {}
		}
		
		public FragmentShader(FragmentShaderProvider source, Action<ShaderProgramResource> activate = null) : base(source, activate) {}
	}
}
