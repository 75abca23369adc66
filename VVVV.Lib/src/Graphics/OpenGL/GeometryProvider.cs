/*
 * Adapts a constructor function into a resource provider: when a geometry resource is needed for a
 * renderer, the stored function builds it from that renderer.
 */
using System;

using VVVV.Lib.ResourceManagement;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace VVVV.Lib.Graphics.OpenGL
{
    public class GeometryProvider : ResourceProvider<Renderer, GeometryResource>
    {
        private readonly Func<Renderer, GeometryResource> FGeometryConstructor;

        public GeometryProvider(Func<Renderer, GeometryResource> geometryConstructor)
        {
            FGeometryConstructor = geometryConstructor;
        }

        protected override GeometryResource CreateResource(Renderer context)
        {
            // The provider adds no logic of its own beyond calling this function.
            return FGeometryConstructor.Invoke(context);
        }
    }
}
