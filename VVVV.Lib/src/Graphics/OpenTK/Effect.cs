/*
 * Compiles a fixed pair of GLSL shaders into one program and exposes the uniforms they read as
 * write-only properties. The constructor runs CreateShaders, which compiles both sources, links
 * them, checks the link status and leaves the program in use. Each property setter looks up its
 * uniform by name and uploads the value. GL uniform calls act on the program currently in use, so
 * a setter reaches this program only while it is current.
 */
using System.Drawing;
using System.Drawing.Imaging;

using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using System.Reactive;
using System.Windows;

namespace VVVV.Lib.Graphics.OpenTK
{
	public class Effect
	{
		int vertexShaderHandle, fragmentShaderHandle;
		/// <summary>
		/// Public so the render engine can bind vertex attribute locations against this program.
		/// </summary>
		public int shaderProgramHandle;
		IGraphicsContext Context;

		/// <summary>
		/// The only vertex input is in_position, which the render engine feeds from attribute 0 as
		/// three floats per vertex.
		/// </summary>
		string vertexShaderSource = @"
#version 330

precision highp float;

uniform mat4 world_matrix;
uniform mat4 view_matrix;
uniform mat4 projection_matrix;

//layout(location = 0) in vec4 position;
in vec3 in_position;

void main(void)
{
  gl_Position = world_matrix * view_matrix * projection_matrix * vec4(in_position, 1);
}";

		/// <summary>
		/// Every fragment gets the same colour, taken from the ConstantColor uniform that
		/// DiffuseColor sets.
		/// </summary>
		string fragmentShaderSource = @"
#version 130

precision highp float;

uniform vec4 ConstantColor;

out vec4 out_frag_color;

void main(void)
{
  out_frag_color = ConstantColor;
}";

		/// <summary>
		/// The given context must be current, because the shaders are compiled and linked on
		/// construction. A compile or link error throws InvalidOperationException.
		/// </summary>
		public Effect(IGraphicsContext graphicsContext)
		{
			Context = graphicsContext;

			CreateShaders();
		}

		public Color4 DiffuseColor
		{
			set
			{
				int uniformLocation = GL.GetUniformLocation(shaderProgramHandle, "ConstantColor");

				// The Color4 components are copied in R, G, B, A order to match the vec4 layout.
				GL.Uniform4(uniformLocation, new Vector4(value.R, value.G, value.B, value.A));
			}
		}

		public Matrix4 World
		{
			set
			{
				int uniformLocation = GL.GetUniformLocation(shaderProgramHandle, "world_matrix");
				// Passing false uploads the matrix without transposing it.
				GL.UniformMatrix4(uniformLocation, false, ref value);
			}
		}

		public Matrix4 View
		{
			set
			{
				int uniformLocation = GL.GetUniformLocation(shaderProgramHandle, "view_matrix");
				GL.UniformMatrix4(uniformLocation, false, ref value);
			}
		}

		public Matrix4 Projection
		{
			set
			{
				int uniformLocation = GL.GetUniformLocation(shaderProgramHandle, "projection_matrix");
				GL.UniformMatrix4(uniformLocation, false, ref value);
			}
		}

		void CreateShaders()
		{
			vertexShaderHandle = GL.CreateShader(ShaderType.VertexShader);
			fragmentShaderHandle = GL.CreateShader(ShaderType.FragmentShader);

			GL.ShaderSource(vertexShaderHandle, vertexShaderSource);
			GL.ShaderSource(fragmentShaderHandle, fragmentShaderSource);

			GL.CompileShader(vertexShaderHandle);
			GL.CompileShader(fragmentShaderHandle);

			// Both shaders are attached to one program, so linking joins the vertex output to the
			// fragment stage.
			shaderProgramHandle = GL.CreateProgram();
			GL.AttachShader(shaderProgramHandle, vertexShaderHandle);
			GL.AttachShader(shaderProgramHandle, fragmentShaderHandle);
			GL.LinkProgram(shaderProgramHandle);
			// A shader that fails to compile fails the link too; either is reported with the log.
			int linked;
			GL.GetProgram(shaderProgramHandle, GetProgramParameterName.LinkStatus, out linked);
			if (linked == 0) throw new System.InvalidOperationException(GL.GetProgramInfoLog(shaderProgramHandle));
			// The program stays in use after construction, which the uniform setters depend on.
			GL.UseProgram(shaderProgramHandle);
		}
	}
}
