using OpenTK;

using CrossGraphics;
using VVVV.Core.Logging;
using VVVV.Lib;
using VVVV.Lib.Graphics;
using VVVV.Lib.Math;
using VVVV.Lib.Graphics.CrossGraphics;
using Colors = VVVV.Lib.Graphics.CrossGraphics.Colors;

namespace VVVV.Nodes
{
	/// <summary>
	/// Drawable rectangle whose Position is its centre, not its top-left corner; update stores the
	/// values and Render draws them later.
	/// </summary>
	public class Rect_0 : IRenderable
	{
		public Vector2 FPosition_Inlets_;
		
		public Vector2 FSize_Inlets_;
		
		public Color FColor_Inlets_;
		
		public bool FBorder_Inlets_;
		
			
		//! <summary>
		//! State
		//! </summary>
		public Color FOutput_Outputs_Switch_;
		
		//! <summary>
		//! Constructs a Rect
		//! </summary>
		public Rect_0()
		{
		}

		public void update(Vector2 Position, Vector2 Size, Color Color, Color Border_Color, bool Border)
		{
			//inlets
			FPosition_Inlets_ = Position;
			FSize_Inlets_ = Size;
			FColor_Inlets_ = Color;
			FBorder_Inlets_ = Border;
			
			//outlets
			Color outputResult = default(Color);
			
			{
				bool __isAssigned__;
				// A border colour that is not assigned falls back to palette colour 68, so the
				// border switch output always holds a usable colour.
				__isAssigned__ = Basics.IsAssigned(Border_Color);
				if (__isAssigned__)
				{
					 outputResult = Border_Color;
				} else {
					
					Color __Color__;
					__Color__ = Colors.ColorByIndex(68);
					
					outputResult = __Color__;
				}
			}
			
			FOutput_Outputs_Switch_ = outputResult;
			     
		}
		
		    public virtual void Render(IGraphics Graphics, Vector2 Client_Size)
        {
        	//local variables
        	Color __DomainDerivedInput0__ = FOutput_Outputs_Switch_;
			Color __AlphaDerivedInput1__ = FColor_Inlets_;
			Vector2 __DomainDerivedInput2__ = FPosition_Inlets_;
			Vector2 __DomainDerivedInput3__ = FSize_Inlets_;
			Vector2 __DomainDerivedInput4__ = FSize_Inlets_;
			Color __DomainDerivedInput5__ = FColor_Inlets_;
			bool __DomainDerivedInput6__ = FBorder_Inlets_;
				  
			//switch/case
			IGraphics __graphics__;
			__graphics__ = null;

			if(__DomainDerivedInput6__)
			{
				{
					// Half the size moves the centre to the top-left corner that FillRect and
					// DrawRect expect, e.g. position (50,50) with size (20,10) gives corner
					// (40,45).
					Vector2 __Internal_Var_1__ = __DomainDerivedInput3__ * 0.5000001f;
					
					Vector2 __result__ = __DomainDerivedInput2__ - __Internal_Var_1__;
					//SplitNode Vector2
					float __X_Part0__;
					float __Y_Part1__;
					MathNodeContainer.SplitVector2(__result__, out __X_Part0__, out __Y_Part1__);
					float X = __X_Part0__;
					float Y = __Y_Part1__;
					
					//SplitNode Vector2
					float __X_Part2__;
					float __Y_Part3__;
					MathNodeContainer.SplitVector2(__DomainDerivedInput3__, out __X_Part2__, out __Y_Part3__);
					float W = __X_Part2__;
					float H = __Y_Part3__;
					
					
					// The fill is drawn only when the fill colour is assigned, so an unassigned
					// colour gives an outline with no fill.
					if(Basics.IsAssigned(__AlphaDerivedInput1__))
					{
						Graphics.SetColor(__DomainDerivedInput5__);
						__graphics__ = Graphics;
						
						//FillRect Rect
						__graphics__.FillRect(X, Y, W, H);
					}
					else
					{
						__graphics__ = Graphics;
					}
					
					//SetColor Rect
					Graphics.SetColor(__DomainDerivedInput0__);
					
					//DrawRect Rect
					__graphics__.DrawRect(X, Y, W, H, 0.90000856f);
					
				}
			} else
			{
				// With the border switched off the rectangle is only filled, and nothing is drawn
				// when the fill colour is unassigned.
				if(Basics.IsAssigned(__AlphaDerivedInput1__))
				{
					{
						Graphics.SetColor(__DomainDerivedInput5__);
						
						Vector2 __Internal_Var_6__ = __DomainDerivedInput4__ * 0.5000001f;
						
						Vector2 __Vector__ = __DomainDerivedInput2__ - __Internal_Var_6__;
						//SplitNode Vector2
						float __X_Part4__;
						float __Y_Part5__;
						MathNodeContainer.SplitVector2(__Vector__, out __X_Part4__, out __Y_Part5__);
						float X_6i = __X_Part4__;
						float Y_7i = __Y_Part5__;
						
						//SplitNode Vector2
						float __X_Part6__;
						float __Y_Part7__;
						MathNodeContainer.SplitVector2(__DomainDerivedInput3__, out __X_Part6__, out __Y_Part7__);
						float W_8i = __X_Part6__;
						float H_9i = __Y_Part7__;
						
						
						//FillRect Rect
						Graphics.FillRect(X_6i, Y_7i, W_8i, H_9i);
						
						__graphics__ = Graphics;
					}
				}
				else
				{
					__graphics__ = Graphics;
				}
				
				//SetColor Rect
				__graphics__.SetColor(__DomainDerivedInput0__);
			}
			       
        }
	}
}
