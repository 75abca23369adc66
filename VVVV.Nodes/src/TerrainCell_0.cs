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
			Rect_0 __create__ = new Rect_0();
			// A single Rect is created here and reused by every getGeometry call, so callers share
			// one instance.
			FState_Outputs_create_ = __create__;//GENTYPE REGION END: InitConstructor
			       
		}
		
		public void update()
		{
		}
		
		public void getBounds(out Vector2 Position, out Vector2 Size)
		{
			    //local variables
			Vector2 __DomainDerivedInput0__ = FPosition_Inlets_;
			Vector2 __DomainDerivedInput1__ = FSize_Inlets_;
			
			   Position = __DomainDerivedInput0__;
			

			   Size = __DomainDerivedInput1__;
			
		}
		
		public void setIsHit()
		{
			    // The hit flag is set once and never cleared by this class.
			    IsHit = true;
			
		}
		
		public bool getIsHit()
		{
			    //local variables
			bool __DomainDerivedInput0__ = IsHit;
			    //outlets
			bool outputResult = default(bool);
			    outputResult = __DomainDerivedInput0__;
			    
			     return outputResult;
			
		}
		
		public Rect_0 getGeometry()
		{
			    //local variables
			Rect_0 __DomainDerivedInput0__ = FState_Outputs_create_;
			Vector2 __DomainDerivedInput1__ = FPosition_Inlets_;
			Vector2 __DomainDerivedInput2__ = FSize_Inlets_;
			// Terrain is always filled with palette colour 6 and drawn without a border.
			Color __DomainDerivedInput3__ = Colors.ColorByIndex(6);
			
			
			Rect_0 __result__ = __DomainDerivedInput0__;
			// set excess parameters to default value
			Color __Color__ = default(Color);
			bool __Border__ = default(bool);
			__result__.update(__DomainDerivedInput1__, __DomainDerivedInput2__, __DomainDerivedInput3__, __Color__, __Border__);
			
			     return __result__;
			
		}
	}
	
}
