/*
 * Static math helpers on ints, floats and OpenTK vectors. Each method computes its result from its
 * arguments alone and keeps no state, so they can be called in any order.
 */
using System;

using OpenTK;

using CrossGraphics;
using VVVV.Core.Logging;
using VVVV.Lib;
using VVVV.Lib.Graphics;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	public class MathHelperNodes_0
	{
		public static Vector2 Cartesian2d(float Angle, float Length)
		{
			// Angle is multiplied by TwoPI before Sin and Cos are taken. The sine goes into X and
			// the cosine into Y, so Angle 0 with Length 5 gives (0, 5).
			float __TwoPI__ = MathNodeContainer.TwoPI();
			float __MultiplyReal1__ = Angle * __TwoPI__;
			float __Sin_for_Real__ = MathNodeContainer.Sin(__MultiplyReal1__);
			float __Cos_for_Real__ = MathNodeContainer.Cos(__MultiplyReal1__);
			Vector2 __Join__ = new Vector2(__Sin_for_Real__, __Cos_for_Real__);
			  return __Join__ * Length;
			
		}
		
		public static int Square(int Input)
		{
			  return Input * Input;
			
		}
		
		public static int Clamp(int Input, int Min, int Max)
		{
			// Min is tested before Max, so Clamp(-2, 0, 5) gives 0 and Clamp(7, 0, 5) gives 5.
			// When Min is greater than Max, an input below Min still returns Min.
			bool __isBelowMin__ = Input < Min;
			//switch/case
			int __minSwitch__;

			if(__isBelowMin__)
			{
				__minSwitch__ = Min;
			} else
			{
				bool __isAboveMax__ = Input > Max;
				//switch/case
				int __maxSwitch__;

				if(__isAboveMax__)
				{
					__maxSwitch__ = Max;
				} else
				{
					__maxSwitch__ = Input;
				}
				
				__minSwitch__ = __maxSwitch__;
			}
			
			  return __minSwitch__;
			
		}
		
		public static Vector2 Scale100(Vector2 Vec)
		{
			  return Vec * 100f;
			
		}
		
		public static float LinearIndexer(int Index, int Count)
		{
			// Index is reduced with ZMod against Count, divided by Count - 1, then interpolated
			// between 0 and 0.99999964. If ZMod returns 3 for Index 3 and Count 5, the result is
			// 3/4 = 0.75, which lerps to about 0.75.
			int __modVal__ = MathNodeContainer.ZMod(Index, Count);
			 int __subtractInt1__ = Count - 1;
			 float __castIntToFloat__ = (float) __modVal__;
			 float __CastIntToFloatResult__ = (float) __subtractInt1__;
			 float __divideFloat2__ = __castIntToFloat__/ __CastIntToFloatResult__;
			 float __Lerp_for_Real__ = MathNodeContainer.Lerp(0f, 0.99999964f, __divideFloat2__);
			  return __Lerp_for_Real__;
			
		}
		
		public static int Max(int Input_1, int Input_2)
		{
			 bool __isIntLarger__ = Input_1 > Input_2;
			 
			
			//switch/case
			int __maxSwitch__;

			if(__isIntLarger__)
			{
				__maxSwitch__ = Input_1;
			} else
			{
				__maxSwitch__ = Input_2;
			}
			
			  return __maxSwitch__;
			
		}
		
		public static int Min(int Input_1, int Input_2)
		{
			 bool __isIntSmaller__ = Input_1 < Input_2;
			 
			
			//switch/case
			int __minSwitch__;

			if(__isIntSmaller__)
			{
				__minSwitch__ = Input_1;
			} else
			{
				__minSwitch__ = Input_2;
			}
			
			  return __minSwitch__;
			
		}
		
		public static int Abs(int Input)
		{
			 // Zero takes the else branch and yields 0 - 0 = 0. Negative inputs are negated.
			 bool __isIntLarger_1__ = Input > 0;
			  
			
			//switch/case
			int __absSwitch__;

			if(__isIntLarger_1__)
			{
				__absSwitch__ = Input;
			} else
			{
				__absSwitch__ = 0 - Input;
			}
			
			 return __absSwitch__;
			
		}
	}
}
