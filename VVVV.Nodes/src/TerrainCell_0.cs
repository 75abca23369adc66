using OpenTK;

using CrossGraphics;
using VVVV.Core.Logging;
using VVVV.Lib;
using VVVV.Lib.Graphics;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Math;
using Colors = VVVV.Lib.Graphics.CrossGraphics.Colors;

namespace VVVV.Nodes
{
	/// <summary>
	/// One terrain block, with a centre position and a size, that can be marked as hit and handed
	/// out as a rectangle.
	/// </summary>
	public class TerrainCell_0
	{
		public bool IsHit;
		
		public Vector2 FPosition_Inlets_;
		
		public Vector2 FSize_Inlets_;
		
	
		
		public Rect_0 FState_Outputs_create_;
		
			
		//! <summary>
		//! Constructs a TerrainCell
		//! </summary>
		public TerrainCell_0(Vector2 Position, Vector2 Size)
		{
			//inlets
			FPosition_Inlets_ = Position;
			FSize_Inlets_ = Size;
			
			
			//GENTYPE REGION BEGIN: InitConstructor
			// A single Rect is created here and reused by every getGeometry call, so callers share
			// one instance.
			FState_Outputs_create_ = new Rect_0();//GENTYPE REGION END: InitConstructor
			       
		}
		
		public void update()
		{
		}
		
		public void getBounds(out Vector2 Position, out Vector2 Size)
		{
			   Position = FPosition_Inlets_;
			

			   Size = FSize_Inlets_;
			
		}
		
		public void setIsHit()
		{
			    // The hit flag is set once and never cleared by this class.
			    IsHit = true;
			
		}
		
		public bool getIsHit()
		{
			     return IsHit;
			
		}
		
		public Rect_0 getGeometry()
		{
			    //local variables
			Rect_0 __result__ = FState_Outputs_create_;
			// Terrain is always filled with ControlDark and drawn without a border.
			Color __color__ = Colors.ColorByIndex((int)System.Drawing.KnownColor.ControlDark);
			
			
			// set excess parameters to default value
			Color __Color__ = default(Color);
			bool __Border__ = default(bool);
			__result__.update(FPosition_Inlets_, FSize_Inlets_, __color__, __Color__, __Border__);
			
			     return __result__;
			
		}
	}
	
}
