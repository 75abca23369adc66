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
			// A border colour that is not assigned falls back to DimGray, so the border switch
			// output always holds a usable colour.
			if (Basics.IsAssigned(Border_Color))
			{
				FOutput_Outputs_Switch_ = Border_Color;
			} else {
				FOutput_Outputs_Switch_ = Colors.ColorByIndex((int)System.Drawing.KnownColor.DimGray);
			}
			     
		}
		
		    public virtual void Render(IGraphics Graphics, Vector2 Client_Size)
        {
        	//local variables
        	Color __borderColor__ = FOutput_Outputs_Switch_;
			Color __fillColor__ = FColor_Inlets_;
			Vector2 __position__ = FPosition_Inlets_;
			Vector2 __size__ = FSize_Inlets_;
			bool __border__ = FBorder_Inlets_;
				  
			//switch/case
			if(__border__)
			{
				// Half the size moves the centre to the top-left corner that FillRect and
				// DrawRect expect, e.g. position (50,50) with size (20,10) gives corner
				// (40,45).
				Vector2 __halfSize__ = __size__ * 0.5000001f;
				
				Vector2 __corner__ = __position__ - __halfSize__;
				//SplitNode Vector2
				float X;
				float Y;
				MathNodeContainer.SplitVector2(__corner__, out X, out Y);
				
				//SplitNode Vector2
				float W;
				float H;
				MathNodeContainer.SplitVector2(__size__, out W, out H);
				
				
				// The fill is drawn only when the fill colour is assigned, so an unassigned
				// colour gives an outline with no fill.
				if(Basics.IsAssigned(__fillColor__))
				{
					Graphics.SetColor(__fillColor__);
					
					//FillRect Rect
					Graphics.FillRect(X, Y, W, H);
				}
				
				//SetColor Rect
				Graphics.SetColor(__borderColor__);
				
				//DrawRect Rect
				Graphics.DrawRect(X, Y, W, H, 0.90000856f);
			} else
			{
				// With the border switched off the rectangle is only filled, and nothing is drawn
				// when the fill colour is unassigned.
				if(Basics.IsAssigned(__fillColor__))
				{
					Graphics.SetColor(__fillColor__);
					
					Vector2 __halfSize__ = __size__ * 0.5000001f;
					
					Vector2 __corner__ = __position__ - __halfSize__;
					//SplitNode Vector2
					float X;
					float Y;
					MathNodeContainer.SplitVector2(__corner__, out X, out Y);
					
					//SplitNode Vector2
					float W;
					float H;
					MathNodeContainer.SplitVector2(__size__, out W, out H);
					
					
					//FillRect Rect
					Graphics.FillRect(X, Y, W, H);
				}
				
				//SetColor Rect
				Graphics.SetColor(__borderColor__);
			}
			       
        }
	}
}
