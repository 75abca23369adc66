using System.Collections.Generic;
using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	public class ValueListOperations_0
	{
		public static List<float> ResampleLinear(
			List<float> Input,
			int Output_Count)
		{
			var InputCount = Input.Count;
			var InputCount_Minus1 = InputCount - 1;

			// The true spacing, so that the last output lands on the last input. With 9 inputs and
			// 16 outputs, 15 / 8 gives 1.875; a single output takes the first input.
			var Subspan = (float)System.Math.Max(Output_Count - 1, 1) / InputCount_Minus1;

			List<float> Output = new List<float>(
				Output_Count);

			int _T_Int = 0;
			float _T_Fraction = 0;

			for (int i = 0; i < Output_Count; i++)
			{
				// The index advances one input step every Subspan outputs. For example, with a
				// step of 1.875, i = 15 gives 8.0, the last input.
				var T_Decimal = (float)i / Subspan;

				// T = 3.2

				MathNodeContainer.Frac(
				                       T_Decimal,
				                       out _T_Int,
				                       out _T_Fraction);

				// _T_Int = 3, _T_Fraction = 0.2

				float _T_Decimal_Value_A = Input[_T_Int];

				// The last output has no input after it, so it blends the last input with itself.
				var _T_Int_Plus1 = System.Math.Min(_T_Int + 1, InputCount_Minus1);

				float _T_Decimal_Value_B = Input[_T_Int_Plus1];

				float LerpValue = MathNodeContainer.Lerp(
				                                         _T_Decimal_Value_A,
				                                         _T_Decimal_Value_B,
				                                         _T_Fraction);

				Output.Add(LerpValue);
			}

			return Output;
		}
	}
}
