/*
 * Supplies vertex shader resources per renderer by compiling the provider's code. The shared
 * Default ignores assigned code and compiles a fixed pass-through shader. The file also defines
 * the vertex and geometry stage resource types, each a ShaderResource fixed to its GL shader type.
 */
using OpenTK.Graphics.OpenGL;

using VVVV.Lib.Graphics.OpenGL;


namespace VVVV.Lib.Graphics.OpenGL
{
	/// <summary>
	/// Represents a custom vertex shader.
	/// </summary>
	public class VertexShaderProvider : ShaderProvider<VertexShaderResource>
	{
		public static readonly VertexShaderProvider Default = new DefaultVertexShaderProvider();
		
		/// <summary>
		/// Represents the default vertex shader.
		/// </summary>
		private class DefaultVertexShaderProvider : VertexShaderProvider
		{
			/// <summary>
			/// Fixed GLSL 3.30 source that passes the attribute at location 0 straight through as
			/// the clip-space position.
			/// </summary>
			private const string DEFAULT_VS_CODE =
				"\r\n" +
				"#version 330\r\n" +
				"layout(location = 0) in vec4 position;\r\n" +
				"void main()\r\n" +
				"{\r\n" +
				"    gl_Position = position;\r\n" +
				"}";
			
			/// <summary>
			/// Skips the base disposal, since Default is one static instance shared by every user.
			/// </summary>
			public override void Dispose()
			{
			}
			
			protected override VertexShaderResource CreateShaderResource(Renderer renderer, string code)
			{
				// Completely ignore the passed code, use the fixed bit
				return new VertexShaderResource(renderer, DEFAULT_VS_CODE);
			}
		}
		
		protected override VertexShaderResource CreateShaderResource(Renderer renderer, string code)
		{
			return new VertexShaderResource(renderer, code);
		}
	}
	
	public class VertexShaderResource : ShaderResource
	{
		public VertexShaderResource(Renderer renderer, string code)
			: base(renderer, code, ShaderType.VertexShader)
		{
		}
	}
	
	/// <summary>
	/// ShaderProgramResource accepts a geometry stage, though ShaderProgramProvider passes null for
	/// it.
	/// </summary>
	public class GeometryShaderResource : ShaderResource
	{
		public GeometryShaderResource(Renderer renderer, string code)
			: base(renderer, code, ShaderType.GeometryShader)
		{
		}
	}
}
