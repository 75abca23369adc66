/*
 * Hit tests for a point, each a static function that uses only its arguments. isWithin treats
 * Position as the centre of an axis-aligned box of the given Size, and isWithinCircle measures the
 * distance from Center.
 */
using OpenTK;

using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	public class HelperNodes_0
	{
		public static bool isWithin(Vector2 Point, Vector2 Position, Vector2 Size)
		{
			//SplitNode Vector2
			float __pointX__;
			float __pointY__;
			MathNodeContainer.SplitVector2(Point, out __pointX__, out __pointY__);
			
			// The box runs from Position minus this half extent to Position plus it. For Position
			// (10,10) and Size (4,4) that is about (8,8) to (12,12). Every comparison is strict,
			// so a point exactly on an edge counts as outside.
			Vector2 __halfSize__ = Size * 0.49999982f;
			Vector2 __upperCorner__ = Position + __halfSize__;
			float __upperX__;
			float __upperY__;
			MathNodeContainer.SplitVector2(__upperCorner__, out __upperX__, out __upperY__);
			bool __belowUpperX__ = __pointX__ < __upperX__;
			
			Vector2 __lowerCorner__ = Position - __halfSize__;
			float __lowerX__;
			float __lowerY__;
			MathNodeContainer.SplitVector2(__lowerCorner__, out __lowerX__, out __lowerY__);
			bool __aboveLowerX__ = __pointX__ > __lowerX__;
			bool __withinX__ = MathNodeContainer.And(__belowUpperX__, __aboveLowerX__);
			
			bool __belowUpperY__ = __pointY__ < __upperY__;
			bool __aboveLowerY__ = __pointY__ > __lowerY__;
			bool __withinY__ = MathNodeContainer.And(__belowUpperY__, __aboveLowerY__);
			
			bool __AND__ = MathNodeContainer.And(__withinX__, __withinY__);
			  return __AND__;
			
		}
		
		public static bool isWithinCircle(Vector2 Point, Vector2 Center, float Radius)
		{
			Vector2 __offset__ = Point - Center;
			float __distance__ = __offset__.LengthFast;
			// The comparison is strict, so a point at exactly Radius is outside. LengthFast is
			// OpenTK's approximate length, so points very near the rim may fall on either side.
			bool __isInside__ = __distance__ < Radius;
			  return __isInside__;
			
		}
	}
}
