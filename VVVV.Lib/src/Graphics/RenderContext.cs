/*
 * Builds a scene as a tree of SceneElement objects that each render themselves into a
 * RenderEngine. Groups recurse into their children, and draw elements pass a Geometry and an
 * Effect to the engine. Geometry, like Effect, keeps one resource per device through
 * PlatformSpecificResourceProvider, using a creator function set in each subclass's constructor.
 * CachedTriangulator and Mesh rebuild their data only when asked to or when nothing is cached yet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using VVVV.Core;
using VVVV.Lib.Graphics.Xna;

namespace VVVV.Lib.Graphics
{
	public class RenderContext
	{
		public int Width;
		public int Height;
	}
	
	public abstract class SceneElement
	{
		private static SceneElement empty = new EmptySceneElement();
		/// <summary>
		/// A single shared element whose Render does nothing, usable as a placeholder in groups.
		/// </summary>
		public static SceneElement Empty { get { return empty; } }
		
		protected SceneElement()
		{
		}
		
		public abstract void Render(RenderEngine renderEngine);
		
		
		private class EmptySceneElement : SceneElement
		{
			public override void Render(RenderEngine engine)
			{
			}
		}
	}
	
	public class TextElement : SceneElement
	{
		private string font, text;
		
		private Matrix4 transform;
		private Color4 color;
		
		public override void Render(RenderEngine renderEngine)
		{
			
		}
		
		public void Update(string text, ref Matrix4 transform, ref Color4 color, string font)
		{
			this.font = font;
			this.text = text;
			this.transform = transform;
			this.color = color;
		}
		
		public void Update(string text, ref Matrix4 transform)
		{
			// Default is opaque grey at 0.6 in each color channel, with the font "Standard".
			var color = new Color4(0.6f, 0.6f, 0.6f, 1);
			Update(text, ref transform, ref color, "Standard");
		}
		
		
	}
	
	public class GroupSceneElement : SceneElement
	{
		/// <summary>
		/// Starts as an empty array, so rendering before the first Update draws nothing.
		/// </summary>
		private IEnumerable<SceneElement> childElements = new SceneElement[] {};
		
		public override void Render(RenderEngine renderEngine)
		{
			foreach (var element in childElements)
				element.Render(renderEngine);
		}
		
		public void Update(IEnumerable<SceneElement> childElements)
		{
			// Stores the sequence itself, not a copy, and enumerates it again on every Render.
			this.childElements = childElements;
		}
		
	}
	
	public class DrawElement : SceneElement
	{
		private Geometry geometry;
		private Effect effect;

		public override void Render(RenderEngine renderEngine)
		{
			renderEngine.Draw(geometry, effect);
		}
		
		public void Update(Geometry geometry, Effect effect)
		{
			// A null geometry falls back to the shared StaticQuad, so Render always has a
			// geometry. The effect is stored as given.
			if (geometry != null)
				this.geometry = geometry;
			else
				this.geometry = Quad.StaticQuad;

			this.effect = effect;
		}
	}
	
	public class Camera
	{
		public Matrix4 View;
		public Matrix4 Perspective;
		
		public Camera()
		{
			View = Matrix4.Identity;
			// Scales x and y by 2 and leaves z and w unchanged. For example, the point (0.25,
			// 0.25, 0.5, 1) becomes (0.5, 0.5, 0.5, 1).
			Perspective = new Matrix4(1 / 0.5f, 0, 0, 0,
			                          0, 1 / 0.5f, 0, 0,
			                          0, 0, 1.0f / 1.0f, 0,
			                          0, 0, 0, 1);
		}
	}
	
	public abstract class ResourceProvider
	{
		protected ResourceProvider()
		{
		}
		
		public class PlatformSpecificResourceProvider<D, T>
		{
			private Dictionary<D, T> resources = new Dictionary<D, T>();
			
			public Func<D, T> ResourceCreator { get; set; }
			
			public IEnumerable<D> Devices { get { return resources.Keys; } }
			
			public T this[D device]
			{
				// Both the indexer and Devices work on the same dictionary, looked up through
				// EnsureValue with the current ResourceCreator.
				get { return resources.EnsureValue(device, ResourceCreator);}
			}
			
			
		}
		
	}
	
	public class Geometry : ResourceProvider
	{
		public PlatformSpecificResourceProvider<GraphicsDevice, Xna.GeometryResource> Xna = new PlatformSpecificResourceProvider<GraphicsDevice, Xna.GeometryResource>();
		public PlatformSpecificResourceProvider<IGraphicsContext, OpenTK.GeometryResource> OpenTK = new PlatformSpecificResourceProvider<IGraphicsContext, OpenTK.GeometryResource>();
	}
	
	public class Quad : Geometry
	{
		public Quad()
		{
			Xna.ResourceCreator = device => new Xna.QuadGeometryResource(device);
			// Quad sets creators for both platforms. Mesh sets only the XNA one.
			OpenTK.ResourceCreator = device => new OpenTK.QuadGeometryResource(device);
		}
		
		/// <summary>
		/// One shared quad, also returned by Update and used by DrawElement when its geometry is
		/// null.
		/// </summary>
		public static readonly Quad StaticQuad = new Quad();

		public static Geometry Update()
		{
			return Quad.StaticQuad;
		}
	}
	
	public class CachedTriangulator
	{
		Vector2[] OutputVertices;
		int[] Indices;
		
		[Node]
		public void Triangulate(Vector2[] inputVertices, bool update, out Vector2[] outputVertices, out int[] indices)
		{
			// The triangulation is recomputed when update is true or nothing is cached yet.
			// Otherwise the same cached arrays are handed out again.
			if(update || OutputVertices == null || Indices == null)
			{
				Triangulator.Triangulator.Triangulate(inputVertices, Triangulator.WindingOrder.CounterClockwise, out OutputVertices, out Indices);
			}
			
			indices = Indices;
			outputVertices = OutputVertices;
		}
	}
	
	public class Mesh : Geometry
	{
		public Mesh()
		{
			Xna.ResourceCreator = device => new Xna.GeometryResource(device);
		}
		
		public Geometry Update(Vector3[] points, int[] indices, bool update)
		{
			foreach (var device in Xna.Devices)
			{
				var resource = Xna[device];
				// Buffers are filled when update is requested or when the resource has no vertex
				// buffer yet.
				if (update || resource.VertexBuffer == null)
				{
					resource.Update(points, indices);
				}
			}

			return this;
		}
		
	}
}
