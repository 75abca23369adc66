using System;
using System.Linq;
using OpenTK;
using VVVV.Utils.VMath;

namespace Triangulator
{
	struct LineSegment
	{
		public Vertex A;
		public Vertex B;
		public LineSegment(Vertex a, Vertex b)
		{
			A = a;
			B = b;
		}
		/// <summary>
		/// Returns the distance from origin to where the ray meets this segment, or null if it
		/// misses. The ray is cut down to a finite probe segment.
		/// </summary>
		public float? IntersectsWithRay(Vector2 origin, Vector2 direction)
		{
			//Direction doesn't have to be a unit vector.
			//max(A.x, B.x) multiplies factor so b is outside of triangle, so ray won't hit it by accident.
			// Distances, not offsets: a segment behind the origin must not turn the probe around.
			float factor = Math.Max(Math.Abs(A.Position.X - origin.X), Math.Abs(B.Position.X - origin.X)) * 2;
			// E.g. with origin.X 0 and endpoints at x 3 and 5, factor is 10, so the probe ends at
			// origin + 10·direction.
			LineSegment b = new LineSegment(new Vertex(origin, 0), new Vertex(origin + direction * factor, 0));
			Vector2? intersection = FindIntersection(this, b);
			return intersection == null ? null : (float?)(origin - intersection.Value).Length;
		}
		/// <summary>
		/// uA places the point along a and uB along b, and endpoints count as hits. E.g.
		/// (0,0)-(2,0) against (1,-1)-(1,1) gives uA = uB = 0.5, so the point is (1,0).
		/// </summary>
		public static Vector2? FindIntersection(LineSegment a, LineSegment b)
		{
			// calculate the distance to intersection point
			float uA, uB;
			float xA = a.A.Position.X, xB = a.B.Position.X, xC = b.A.Position.X, xD = b.B.Position.X;
			float yA = a.A.Position.Y, yB = a.B.Position.Y, yC = b.A.Position.Y, yD = b.B.Position.Y;
			uA = ((xD - xC) * (yA - yC) - (yD - yC) * (xA - xC)) / ((yD - yC) * (xB - xA) - (xD - xC) * (yB - yA));
			uB = ((xB - xA) * (yA - yC) - (yB - yA) * (xA - xC)) / ((yD - yC) * (xB - xA) - (xD - xC) * (yB - yA));
			// if uA and uB are between 0-1, lines are colliding
			if (VMath.Clamp(uA, 0, 1) == uA && VMath.Clamp(uB, 0, 1) == uB)
				return a.A.Position + (a.B.Position - a.A.Position) * uA;
			else
				return null;
		}
	}
}
