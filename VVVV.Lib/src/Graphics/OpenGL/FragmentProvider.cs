/*
 * Supplies fragment shader resources per renderer by compiling the provider's code with
 * ShaderResource, which compiles at construction. The shared Default instance ignores any assigned
 * code and compiles a fixed shader instead, so it can fill the fragment stage when no custom one
 * is given.
 */
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.Graphics.OpenGL;


namespace VVVV.Lib.Graphics.OpenGL
{
	/// <summary>
	/// Represents a custom fragment shader.
	/// </summary>
	public class FragmentShaderProvider : ShaderProvider<FragmentShaderResource>
	{
		public static readonly FragmentShaderProvider Default = new DefaultFragmentShaderProvider();
		
		/// <summary>
		/// Represents the default fragment shader.
		/// </summary>
		private class DefaultFragmentShaderProvider : FragmentShaderProvider
		{
			/// <summary>
			/// Fixed GLSL 3.30 source that writes opaque white for every fragment.
			/// </summary>
			private const string DEFAULT_FS_CODE =
				"\r\n" +
				"#version 330\r\n" +
				"out vec4 outputColor;\r\n" +
				"\r\n" +
				"void main()\r\n" +
				"{\r\n" +
				"    outputColor = vec4(1.0, 1.0, 1.0, 1.0);\r\n" +
				"}";
			
			/// <summary>
			/// Skips the base disposal, since Default is one static instance shared by every user.
			/// </summary>
			public override void Dispose()
			{
			}
			
			protected override FragmentShaderResource CreateShaderResource(Renderer renderer, string code)
			{
				// Completely ignore the passed code, use the fixed bit
				return new FragmentShaderResource(renderer, DEFAULT_FS_CODE);
			}
		}
		
		protected override FragmentShaderResource CreateShaderResource(Renderer renderer, string code)
		{
			return new FragmentShaderResource(renderer, code);
		}
	}
	
	public class FragmentShaderResource : ShaderResource
	{
		public FragmentShaderResource(Renderer renderer, string code)
			: base(renderer, code, ShaderType.FragmentShader)
		{
		}
	}
}
