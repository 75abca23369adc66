/*
 * Builds a shader program node from a vertex and a fragment shader. It reuses one program provider
 * per pair of shader providers, so repeated calls with the same sources share compiled programs.
 */
using System;
using System.Collections.Concurrent;

using OpenTK.Graphics.OpenGL;

using VVVV.Core;
using VVVV.Lib.ResourceManagement;


namespace VVVV.Lib.Graphics.OpenGL
{
	public class ShaderNode
	{
		/// <summary>
		/// Keys are compared with Tuple equality, which compares each item with Equals.
		/// </summary>
		private static readonly ConcurrentDictionary<Tuple<VertexShaderProvider, FragmentShaderProvider>, ShaderProgramProvider> FShaderProgramProviders = new ConcurrentDictionary<Tuple<VertexShaderProvider, FragmentShaderProvider>, ShaderProgramProvider>();
		
		[Node]
		public static ShaderProgram LinkShaders(VertexShader vertexShader, FragmentShader fragmentShader)
		{
			var vertexShaderProvider = vertexShader.Source;
			var fragmentShaderProvider = fragmentShader.Source;
			
			// Keyed by the pair itself, so two different pairs never share a provider.
			var id = Tuple.Create(vertexShaderProvider, fragmentShaderProvider);
			ShaderProgramProvider spProvider;
			// The lookup runs first so that calls with a pair already seen reuse its provider
			// rather than creating another.
			if (!FShaderProgramProviders.TryGetValue(id, out spProvider))
			{
				spProvider = new ShaderProgramProvider(vertexShaderProvider, fragmentShaderProvider);
				FShaderProgramProviders[id] = spProvider;
			}
			// The program is made current before the shader actions run, so any GL state they set
			// applies to this program; the vertex action runs before the fragment action.
			return new ShaderProgram(spProvider, prog =>
			                         {
			                         	GL.UseProgram(prog.Handle);
			                         	vertexShader.Activate(prog);
			                         	fragmentShader.Activate(prog);
			                         });
		}
	}
}
