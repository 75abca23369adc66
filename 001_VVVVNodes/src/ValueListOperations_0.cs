using System.Collections.Generic;
using System.Linq;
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

			// This is integer division, so it truncates. With 9 inputs and 16 outputs, 16 / 8
			// gives 2, which becomes 3 below.
			var Subspan_FetaureUnrounded = Output_Count / InputCount_Minus1;

			var Subspan_FeatureRounded = Subspan_FetaureUnrounded + 1;

			List<float> Output = new List<float>(
				Output_Count);

			int _T_Int_Int = 0;
			float _T_Decimal_Int = 0;

			for (int i = 0; i < Output_Count; i++)
			{
				// The index advances one input step every Subspan_FeatureRounded outputs. For
				// example, with a step of 3, i = 15 gives 5.0, which blends Input[5] and Input[6]
				// with weight 0.
				var T_Decimal_Unclamped = (float)i / Subspan_FeatureRounded;

				var T_Decimal_Clamped = T_Decimal_Unclamped;

				// T = 3.2

				MathNodeContainer.Frac(
				                       T_Decimal_Clamped,
				                       out _T_Int_Int,
				                       out _T_Decimal_Int);

				// _T_Int_Int = 3, _T_Decimal_Int = 0.2

				float _T_Decimal_Value_A = Input[_T_Int_Int];

				var _T_Int_Int_Plus1 = _T_Int_Int + 1;

				float _T_Decimal_Value_B = Input[_T_Int_Int_Plus1];

				float LerpValue = MathNodeContainer.Lerp(
				                                         _T_Decimal_Value_A,
				                                         _T_Decimal_Value_B,
				                                         _T_Decimal_Int);

				Output.Add(LerpValue);
			}

			var Output_ToList = Output.ToList();

			return Output_ToList;
		}
	}
}
