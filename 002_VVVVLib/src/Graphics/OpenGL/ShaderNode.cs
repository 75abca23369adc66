using System.Collections.Concurrent;

using OpenTK.Graphics.OpenGL;

using VVVV.Core;
using VVVV.Lib.ResourceManagement;


namespace VVVV.Lib.Graphics.OpenGL
{
	public class ShaderNode
	{
		/// <summary>
		/// Programs are cached per pair of shader providers, so equal pairs share one provider.
		/// </summary>
		private static readonly ConcurrentDictionary<int, ShaderProgramProvider> FShaderProgramProviders = new ConcurrentDictionary<int, ShaderProgramProvider>();
		
		[Node]
		public static ShaderProgram LinkShaders(VertexShader vertexShader, FragmentShader fragmentShader)
		{
			var vertexShaderProvider = vertexShader.Source;
			var fragmentShaderProvider = fragmentShader.Source;
			
			// A hash collision between two different pairs would return the wrong cached provider.
			var id = GetHashCode(vertexShaderProvider, fragmentShaderProvider);
			ShaderProgramProvider spProvider;
			if (!FShaderProgramProviders.TryGetValue(id, out spProvider))
			{
				spProvider = new ShaderProgramProvider(vertexShaderProvider, fragmentShaderProvider);
				FShaderProgramProviders[id] = spProvider;
			}
			// The program is made current first, then each shader's activation runs on it.
			return new ShaderProgram(spProvider, prog =>
			                         {
			                         	GL.UseProgram(prog.Handle);
			                         	vertexShader.Activate(prog);
			                         	fragmentShader.Activate(prog);
			                         });
		}
		
		private static int GetHashCode(params object[] items)
		{
			// Combines hashes in order: 17*23 + h1, then *23 + h2. The overflow wraps in an
			// unchecked context.
			int hash = 17;
			for (int i = 0; i < items.Length; i++)
			{
			    hash = hash * 23 + items[i].GetHashCode();
			}
			return hash;
		}
	}
}
