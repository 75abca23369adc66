using System;
using System.Collections.Generic;
using System.Linq;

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
	/// Falling figure that lands on terrain and aims a gun. Position is its centre, and Speed is
	/// added to it once per update.
	/// </summary>
	public class Worm_0
	{
		public Vector2 Position;
		
		
		public Vector2 Speed;
		
	
		
		public Vector2 FOutput_Outputs_Join_;
		
		
		public Rect_0 FState_Outputs_create_Rect_Rect_;
		
		
		public Rect_0 FState_Outputs_create_Rect___1_Rect___1_;
		
		
		public Group4_0 FState_Outputs_create_Group2_Group2_;
		
		
		public Rect_0 FState_Outputs_create_Rect___2_Rect___2_;
		
		
		public Integrator_for_Real_0 FState_Outputs_create_Integrator_Integrator_;
		
			
		//! <summary>
		//! Constructs a Worm
		//! </summary>
		public Worm_0(Vector2 Position, float Gravity)
		{
			//internal state
			this.Position = Position;
			
			
			//outlets
			
			Vector2 outputResult = default(Vector2);				
			// This is the constant gravity step added to Speed on each frame while airborne.
			outputResult = new Vector2(0f, Gravity);
			
			//GENTYPE REGION BEGIN: InitConstructor
			Rect_0 __create__Rect__ = new Rect_0();
			Rect_0 __create__Rect__1__ = new Rect_0();
			Group4_0 __create__Group4__ = new Group4_0();
			Rect_0 __create__Rect__2__ = new Rect_0();
			// The integrator turns Steer into an angle that builds up over time; the value 0.5 is
			// its initial setting.
			Integrator_for_Real_0 __create__Integrator_for_Real__ = new Integrator_for_Real_0(0.5f);
			FOutput_Outputs_Join_ = outputResult;
			FState_Outputs_create_Rect_Rect_ = __create__Rect__;
			FState_Outputs_create_Rect___1_Rect___1_ = __create__Rect__1__;
			FState_Outputs_create_Group2_Group2_ = __create__Group4__;
			FState_Outputs_create_Rect___2_Rect___2_ = __create__Rect__2__;
			FState_Outputs_create_Integrator_Integrator_ = __create__Integrator_for_Real__;//GENTYPE REGION END: InitConstructor
			       
		}
		
		public void update(float Steer, float Bullet_Power, IEnumerable<TerrainCell_0> Cells, out Vector2 Gun_Position, out Group_0 Geometry, out Vector2 Bullet_Speed, out bool Out_Of_Range)
		{
			//Cartesian2D Integrator|Real (Steer)
			Integrator_for_Real_0 __integrator__ = FState_Outputs_create_Integrator_Integrator_;
			float __integrated__ = __integrator__.update(Steer);
			// The angle is measured in turns, so 0.25 points along +X; the unit direction is
			// scaled to a fixed gun-arm length.
			Vector2 __vControl2d_2__ = MathHelperNodes_0.Cartesian2d(__integrated__, (float) 1);
			Vector2 __Vector__ = __vControl2d_2__ * 14.380046f;
			
			//Add Vector2 (Vector2F)
			Vector2 __Vector___1_0__ = Position;
			Vector2 __Vector___2_1__ = Speed;
			Vector2 __AddVector12__ = __Vector___1_0__ + __Vector___2_1__;
			
			//Join Vector2F (Vector2F)
			Vector2 __DomainDerivedInput0__ = FOutput_Outputs_Join_;
			
			//SplitNode Vector2
			float __X_Part2_2__;
			float __Y_Part3_3__;
			MathNodeContainer.SplitVector2(__AddVector12__, out __X_Part2_2__, out __Y_Part3_3__);
			float X = __X_Part2_2__;
			float Y = __Y_Part3_3__;
			
			
			Func<TerrainCell_0, bool> __func__ = delegate(TerrainCell_0 Source)
			{
				Vector2 __Vector_04__;
				Vector2 __Size_0___5__;
				Source.getBounds(out __Vector_04__, out __Size_0___5__);
				
				//SplitNode Vector2
				float __cellX__;
				float __cellY__;
				MathNodeContainer.SplitVector2(__Vector_04__, out __cellX__, out __cellY__);
				float __SubtractReal11__ = __cellX__ - X;
				float __Abs_for_Real__ = Math.Abs(__SubtractReal11__);
				// A cell is a landing candidate when its centre is within about 4.85 horizontally
				// and at or above the predicted Y; the cell size is ignored.
				bool __isFloatLTE__ = __Abs_for_Real__ < (float) 4.8467097;
				bool __isLargerOrEqual__ = __cellY__ <= Y;
				bool __AND13__ = MathNodeContainer.And(__isFloatLTE__, __isLargerOrEqual__);
				
				return __AND13__;
			};
			
			System.Collections.Generic.IEnumerable<TerrainCell_0> __IEnumerable__ = Cells.Where<TerrainCell_0>(__func__);
			bool __angle__ = __IEnumerable__.Any<TerrainCell_0>();
			Vector2 __DomainDerivedInput2__;
			Vector2 __DomainDerivedInput3__;
			if (__angle__)
			{
				Func<TerrainCell_0, float> __orderKey__ = delegate(TerrainCell_0 Source_0)
				{
					Vector2 __Vector_10__;
					Vector2 __Size_4__;
					Source_0.getBounds(out __Vector_10__, out __Size_4__);
					//SplitNode Vector2
					float __X_Part8_10__;
					float __Y_Part9_11__;
					MathNodeContainer.SplitVector2(__Vector_10__, out __X_Part8_10__, out __Y_Part9_11__);
					return __Y_Part9_11__;
				};
				
				//Sort Move|(Any) (LINQ)
				System.Collections.Generic.IEnumerable<TerrainCell_0> __orderBy__ = System.Linq.Enumerable.OrderBy<TerrainCell_0, float>(__IEnumerable__, __orderKey__);
				
				//First Move|(Any) (LINQ)
				TerrainCell_0 __first__ = __orderBy__.First<TerrainCell_0>();
				
				//GetBounds Move|(Any) (Terrain)
				Vector2 __DomainDerivedInput0_0__;
				Vector2 __DomainDerivedInput1_1__;
				__first__.getBounds(out __DomainDerivedInput0_0__, out __DomainDerivedInput1_1__);
				
				// On landing the figure snaps to the cell centre and speed drops to almost zero,
				// so it stops falling.
				__DomainDerivedInput2__ = __DomainDerivedInput0_0__;
				__DomainDerivedInput3__ = new Vector2(3.72529E-07f, 0f);
			} else
			{
				Vector2 __Vector___3_7__ = Speed;
				Vector2 __Vector___4_8__ = __DomainDerivedInput0__;
				// In the air, gravity is added to the speed for the next frame, while the position
				// already moved with the old speed.
				Vector2 __AddVector14__ = __Vector___3_7__ + __Vector___4_8__;
				
				__DomainDerivedInput2__ = __AddVector12__;
				__DomainDerivedInput3__ = __AddVector14__;
			}
			
			
			// The body is drawn 10 units above the resting point so it sits on the cell rather
			// than inside it.
			Vector2 __Vector3__ = new Vector2(0f, -9.999982f) + __DomainDerivedInput2__;
			
			Vector2 __Vector___5_9__ = __Vector__;
			Vector2 __Vector___6_10__ = __Vector3__;
			Vector2 __AddVector15__ = __Vector___5_9__ + __Vector___6_10__;
			
			Group4_0 __group2__ = FState_Outputs_create_Group2_Group2_;
			Rect_0 __rect___1__ = FState_Outputs_create_Rect___1_Rect___1_;
			Color __color__ = Colors.ColorByIndex(7);
			Rect_0 __DomainDerivedInput15__ = __rect___1__;
			Vector2 __DomainDerivedInput16__ = __AddVector15__;
			Vector2 __DomainDerivedInput17__ = new Vector2( (float) 6.00002,  (float) 5.999986);
			Color __DomainDerivedInput18__ = __color__;
			// set excess parameters to default value
			Color __Color__ = default(Color);
			bool __Border__ = default(bool);
			__DomainDerivedInput15__.update(__DomainDerivedInput16__, __DomainDerivedInput17__, __DomainDerivedInput18__, __Color__, __Border__);
			Rect_0 __rect___2__ = FState_Outputs_create_Rect___2_Rect___2_;
			// Bullet speed follows the aim direction and is independent of the gun-arm length,
			// e.g. power 20 aimed straight down +Y gives (0,20).
			Vector2 __Multiply2__ = __vControl2d_2__ * Bullet_Power;
			
			Vector2 __Vector___7_11__ = __AddVector15__;
			Vector2 __Vector___8_12__ = __Multiply2__;
			Vector2 __AddVector16__ = __Vector___7_11__ + __Vector___8_12__;
			
			Rect_0 __DomainDerivedInput28__ = __rect___2__;
			Vector2 __DomainDerivedInput29__ = __AddVector16__;
			Vector2 __DomainDerivedInput30__ = new Vector2( (float) 6.00002,  (float) 5.999986);
			Color __DomainDerivedInput31__ = __color__;
			// set excess parameters to default value
			Color __Color___1__ = default(Color);
			bool __Border___1__ = default(bool);
			__DomainDerivedInput28__.update(__DomainDerivedInput29__, __DomainDerivedInput30__, __DomainDerivedInput31__, __Color___1__, __Border___1__);
			Rect_0 __rect__ = FState_Outputs_create_Rect_Rect_;
			Rect_0 __DomainDerivedInput34__ = __rect__;
			Vector2 __DomainDerivedInput35__ = __Vector3__;
			Vector2 __DomainDerivedInput36__ = new Vector2( (float) 14.99996,  (float) 15.00001);
			Color __DomainDerivedInput37__ = __color__;
			// set excess parameters to default value
			Color __Color___2__ = default(Color);
			bool __Border___2__ = default(bool);
			__DomainDerivedInput34__.update(__DomainDerivedInput35__, __DomainDerivedInput36__, __DomainDerivedInput37__, __Color___2__, __Border___2__);
			// The fourth group slot is null, which makes Group_0.Render throw when it reaches it.
			Group_0 __overflowControl__ = __group2__.update(__DomainDerivedInput15__, __DomainDerivedInput28__, __DomainDerivedInput34__, default(IRenderable));
			
			//SplitNode Vector2
			float __X_Part4_4__;
			float __Y_Part5_5__;
			MathNodeContainer.SplitVector2(__DomainDerivedInput2__, out __X_Part4_4__, out __Y_Part5_5__);
			
			//IsGreater (Float)
			bool __isFloatGT__ = __Y_Part5_5__ > 500f;
			
			Position = __DomainDerivedInput2__;
			Speed = __DomainDerivedInput3__;
			Gun_Position = __AddVector15__;
			Geometry = __overflowControl__;
			Bullet_Speed = __Multiply2__;
			Out_Of_Range = __isFloatGT__;
			
			     
		}
	}
	
}
