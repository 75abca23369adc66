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
		/// <summary>
		/// Angle is in turns, not radians, and X uses sine and Y uses cosine, so angle 0 gives (0,
		/// Length).
		/// </summary>
		public static Vector2 Cartesian2d(float Angle, float Length)
		{
			float __TwoPI__ = MathNodeContainer.TwoPI();
			float __MultiplyReal1__ = Angle * __TwoPI__;
			float __Sin_for_Real__ = MathNodeContainer.Sin(__MultiplyReal1__);
			float __Cos_for_Real__ = MathNodeContainer.Cos(__MultiplyReal1__);
			Vector2 __Join__ = new Vector2(__Sin_for_Real__, __Cos_for_Real__);
			 Vector2 __vControl2d_1__ = __Join__;
			  Vector2 __OpMultVector2__ = __vControl2d_1__ * Length;
			  return __OpMultVector2__;
			
		}
		
		public static int Square(int Input)
		{
			 // This can overflow without any error for magnitudes above 46340.
			 int __sqr_0__ = Input * Input;
			  return __sqr_0__;
			
		}
		
		public static int Clamp(int Input, int Min, int Max)
		{
			//GENTYPE REGION BEGIN: InitOutlet
			int outputResult;//GENTYPE REGION END: InitOutlet
			
			// Clamp assumes Min <= Max; when Min > Max, Min wins for low inputs and Max for the
			// rest.
			bool __isIntLTE__ = Input < Min;
			int __clampResult__;
			//switch/case
			int __minSwitch__;
			__minSwitch__ = default(int);

			if(__isIntLTE__)
			{
				__minSwitch__ = Min;
			} else
			{
				bool __isLargerOrEqual__ = Input > Max;
				int __maxResult__;
				//switch/case
				int __maxSwitch__;
				__maxSwitch__ = default(int);

				if(__isLargerOrEqual__)
				{
					__maxSwitch__ = Max;
				} else
				{
					__maxSwitch__ = Input;
				}
				
				__maxResult__ = __maxSwitch__;
				__minSwitch__ = __maxResult__;
			}
			
			__clampResult__ = __minSwitch__;
			 outputResult = __clampResult__;
			  return outputResult;
			
		}
		
		public static Vector2 Scale100(Vector2 Vec)
		{
			//GENTYPE REGION BEGIN: InitOutlet
			Vector2 outputResult;//GENTYPE REGION END: InitOutlet
			
			 Vector2 __Multiply2__ = Vec * 100f;
			  outputResult = __Multiply2__;
			  return outputResult;
			
		}
		
		public static float LinearIndexer(int Index, int Count)
		{
			// Maps an index onto 0..almost 1, e.g. Count 5 gives 0, 0.25, 0.5, 0.75, 0.99999964.
			// Count 1 divides 0 by 0 and returns NaN.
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
			//GENTYPE REGION BEGIN: InitOutlet
			int outputResult;//GENTYPE REGION END: InitOutlet
			
			 bool __isIntLarger__ = Input_1 > Input_2;
			 
			
			//switch/case
			int __maxSwitch__;
			__maxSwitch__ = default(int);

			if(__isIntLarger__)
			{
				__maxSwitch__ = Input_1;
			} else
			{
				__maxSwitch__ = Input_2;
			}
			
			 outputResult = __maxSwitch__;
			  return outputResult;
			
		}
		
		public static int Min(int Input_1, int Input_2)
		{
			//GENTYPE REGION BEGIN: InitOutlet
			int outputResult;//GENTYPE REGION END: InitOutlet
			
			 bool __isIntSmaller__ = Input_1 < Input_2;
			 
			
			//switch/case
			int __minSwitch__;
			__minSwitch__ = default(int);

			if(__isIntSmaller__)
			{
				__minSwitch__ = Input_1;
			} else
			{
				__minSwitch__ = Input_2;
			}
			
			 outputResult = __minSwitch__;
			  return outputResult;
			
		}
		
		public static int Abs(int Input)
		{
			//local variables
			int outputResult;
			
			
			//inlets
			int __input__ = Input;
			
			
			 bool __isIntLarger_1__ = __input__ > 0;
			  
			
			//switch/case
			int __absSwitch__;
			__absSwitch__ = default(int);

			if(__isIntLarger_1__)
			{
				__absSwitch__ = Input;
			} else
			{
				// For int.MinValue the negation overflows and returns int.MinValue unchanged.
				int __SubtractInt__ = 0 - Input;
				__absSwitch__ = __SubtractInt__;
			}
			
			outputResult = __absSwitch__;
			 return outputResult;
			
		}
	}
}
