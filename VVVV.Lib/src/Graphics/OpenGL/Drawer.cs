/*
 * Issues instanced OpenGL draw calls for one geometry and shader program, either directly through
 * the static Draw node or as a Layer that a Renderer draws each frame. Layer is what a Renderer
 * draws, and Empty is a shared instance that draws nothing. DrawPrimitive stores its arguments in
 * the instance and returns it, and the Draw override replays them through the static Draw. The
 * static Draw takes pooled geometry and program resources for the renderer, sets the polygon mode
 * and depth test, binds the geometry's vertex array and draws.
 */
using System;
using VVVV.Core;
using VVVV.Lib.ResourceManagement;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    public abstract class Layer
    {
        public static readonly Layer Empty = new EmptyLayer();

        class EmptyLayer : Layer
        {
            public override void Draw(Renderer r) { }
        }

        public abstract void Draw(Renderer r);
    }

    /// <summary>
    /// Draws a geometry plus a program with several uniform inputs.
    /// </summary>
    public class Drawer : Layer
    {
        private GeometryProvider geometryProvider;
        private ShaderProgram program;
        private bool wireframe;
        private bool depthTest;
        private int primitiveCount;

        [NodeAttribute]
        public static void Draw(Renderer renderer, GeometryProvider geometryProvider, ShaderProgram program, bool wireframe = false, bool depthTest = true, int primitiveCount = 1)
        {
            // Without a renderer there is no context to take resources for, so the node draws
            // nothing.
            if (renderer == null)
                return;

            // Both handles are held for the whole draw and are disposed when the using blocks end.
            using (var geometryHandle = geometryProvider.GetResource(renderer))
            using (var programHandle = program.Source.GetResource(renderer))
            {
                var geometry = geometryHandle.Resource;
                var programResource = programHandle.Resource;

                // Activate shader
                program.Activate(programResource);

                // Polygon mode and depth test are global GL state that is set on every draw and
                // left as set, so whatever draws next inherits them.
                if (wireframe)
                {
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
                }
                else
                {
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                }
                if (depthTest)
                {
                    GL.Enable(EnableCap.DepthTest);
                }
                else
                {
                    GL.Disable(EnableCap.DepthTest);
                }


                GL.BindVertexArray(geometry.Handle);
                try
                {
                    // Are we drawing an indexed or non indexed mesh?
                    var indexedGeometry = geometry as IndexedGeometryResource;
                    // Indexed geometry draws IndexBuffer.DataLength 16-bit indices starting at
                    // offset zero of the bound element buffer; other geometry draws
                    // PositionBuffer.DataLength vertices from the start. In both cases
                    // primitiveCount is the instance count, so the default of 1 gives a plain
                    // draw.
                    if (indexedGeometry != null)
                    {
                        GL.DrawElementsInstanced(
                            indexedGeometry.Mode,
                            indexedGeometry.IndexBuffer.DataLength,
                            DrawElementsType.UnsignedShort,
                            IntPtr.Zero,
                            primitiveCount);
                    }
                    else
                        GL.DrawArraysInstanced(geometry.Mode, 0, geometry.PositionBuffer.DataLength, primitiveCount);
                }
                finally
                {
                    // Unbinding in finally keeps the vertex array from staying bound when the draw
                    // call throws.
                    GL.BindVertexArray(0);
                }
            }
        }

        /// <summary>
        /// Returns this same Drawer, so each call overwrites the parameters that a Renderer will
        /// use the next time it draws this layer.
        /// </summary>
        [NodeAttribute]
        public Layer DrawPrimitive(GeometryProvider geometryProvider, ShaderProgram program, bool wireframe = false, bool depthTest = true, int primitiveCount = 1)
        {
            this.geometryProvider = geometryProvider;
            this.program = program;
            this.wireframe = wireframe;
            this.depthTest = depthTest;
            this.primitiveCount = primitiveCount;
            return this;
        }

        public override void Draw(Renderer r)
        {
            Draw(r, geometryProvider, program, wireframe, depthTest, primitiveCount);
        }
    }
}
