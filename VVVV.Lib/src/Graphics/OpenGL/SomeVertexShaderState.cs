/*
 * Supplies a vertex shader for instanced drawing. Each instance reads its position from a buffer
 * texture by instance index and transforms it by the renderer's view and projection matrices. It
 * then offsets that position by the incoming vertex position times a scale. A single static
 * provider holds the GLSL source shared by all nodes. Each call to SomeVertexShader wraps that
 * provider with a callback that, given a shader program, sets the uniforms and binds the buffer
 * texture.
 */
using VVVV.Core;
using VVVV.Lib.ResourceManagement;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    public class SomeVertexShaderState
    {
        public const string DEFAULT_VS_CODE =
@"
#version 330

layout(location = 0) in vec4 position;
//uniform float xOffset;
//uniform float yOffset;
uniform float scale;
uniform samplerBuffer data;
uniform mat4 view;
uniform mat4 proj;

void main()
{
    gl_Position = position;
    vec4 pos = texelFetch(data, gl_InstanceID);
    
	pos = pos * (view * proj);
	
    pos.xy += gl_Position.xy * scale;
    gl_Position = pos;
}";

        static VertexShaderProvider Provider;


        static SomeVertexShaderState()
        {
            Provider = new VertexShaderProvider()
            {
                Code = DEFAULT_VS_CODE, 
            };
        }

        [NodeAttribute]
        public VertexShader SomeVertexShader(float scale, BufferTextureProvider bufferTextureProvider)
        {
            // A new VertexShader is returned on every call, and its callback captures this call's
            // scale and buffer texture provider.
            return new VertexShader(Provider, shaderProgram =>
            {
                int loc = shaderProgram.GetUniformLocation("scale");
                GL.Uniform1(loc, scale);

                loc = shaderProgram.GetUniformLocation("data");
                // The sampler reads from texture unit 0, which matches the unit activated below.
                GL.Uniform1(loc, 0);

                Renderer r = shaderProgram.Renderer;

                int viewLoc = shaderProgram.GetUniformLocation("view");
                Matrix4 vm = r.ViewMatrix;
                GL.UniformMatrix4(viewLoc, true, ref vm);

                Matrix4 pm = r.ProjectionMatrix;
                int projLoc = shaderProgram.GetUniformLocation("proj");
                GL.UniformMatrix4(projLoc, true, ref pm);

                // bind buffer texture
                if (bufferTextureProvider != null)
                {
                    // The resource is fetched for the same renderer the program belongs to. With
                    // no provider, the buffer texture binding on unit 0 is cleared instead.
                    using (ResourcePoolHandle<BufferTextureResource> bufferResHandle = bufferTextureProvider.GetResource(r))
                    {
                        BufferTextureResource bufferRes = bufferResHandle.Resource;

                        GL.ActiveTexture(TextureUnit.Texture0);
                        bufferRes.Activate();
                    }
                }
                else
                {
                    GL.ActiveTexture(TextureUnit.Texture0);
                    GL.BindTexture(TextureTarget.TextureBuffer, 0);
                }
            });
        }
    }
}
