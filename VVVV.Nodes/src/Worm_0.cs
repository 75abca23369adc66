/*
 * Advances one worm per call and builds its drawing. Steer goes through the stored integrator to
 * give an aim direction, and Position moves by Speed. The moved point is then tested against the
 * terrain cells: if one qualifies, the worm snaps onto it; if not, it keeps falling. Position and
 * Speed carry over, so each call continues from the previous one.
 */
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
	public class Worm_0
	{
		public Vector2 Position;
		
		
		public Vector2 Speed;
		
	
		
		/// <summary>
		/// Only its Y part is non-zero, so falling never changes Speed.X.
		/// </summary>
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
			
			//GENTYPE REGION BEGIN: InitConstructor
			// This is the constant gravity step added to Speed on each frame while airborne.
			FOutput_Outputs_Join_ = new Vector2(0f, Gravity);
			FState_Outputs_create_Rect_Rect_ = new Rect_0();
			FState_Outputs_create_Rect___1_Rect___1_ = new Rect_0();
			FState_Outputs_create_Group2_Group2_ = new Group4_0();
			FState_Outputs_create_Rect___2_Rect___2_ = new Rect_0();
			FState_Outputs_create_Integrator_Integrator_ = new Integrator_for_Real_0(0.5f);//GENTYPE REGION END: InitConstructor
			       
		}
		
		public void update(float Steer, float Bullet_Power, IEnumerable<TerrainCell_0> Cells, out Vector2 Gun_Position, out Group_0 Geometry, out Vector2 Bullet_Speed, out bool Out_Of_Range)
		{
			//Cartesian2D Integrator|Real (Steer)
			Integrator_for_Real_0 __integrator__ = FState_Outputs_create_Integrator_Integrator_;
			// The integrator's output, not Steer itself, is the Angle passed to Cartesian2d, so
			// the aim direction depends on the integrator.
			float __integrated__ = __integrator__.update(Steer);
			Vector2 __direction__ = MathHelperNodes_0.Cartesian2d(__integrated__, 1f);
			// The unit direction scaled by 14.380046 is the gun's offset from the body point.
			Vector2 __gunArm__ = __direction__ * 14.380046f;
			
			//Add Vector2 (Vector2F)
			Vector2 __nextPosition__ = Position + Speed;
			
			//Join Vector2F (Vector2F)
			Vector2 __gravityStep__ = FOutput_Outputs_Join_;
			
			//SplitNode Vector2
			float X;
			float Y;
			// X and Y are the moved point before any landing, and the landing test below captures
			// them.
			MathNodeContainer.SplitVector2(__nextPosition__, out X, out Y);
			
			
			Func<TerrainCell_0, bool> __isLandingCell__ = delegate(TerrainCell_0 Source)
			{
				Vector2 __cellPosition__;
				Vector2 __cellSize__;
				Source.getBounds(out __cellPosition__, out __cellSize__);
				
				//SplitNode Vector2
				float __cellX__;
				float __cellY__;
				MathNodeContainer.SplitVector2(__cellPosition__, out __cellX__, out __cellY__);
				float __distanceX__ = Math.Abs(__cellX__ - X);
				bool __isCloseX__ = __distanceX__ < 4.8467097f;
				// A cell qualifies when its X is within 4.8467097 of X and its Y is not greater
				// than Y. Cell size plays no part. A cell at (100, 40) qualifies for a point at
				// (103, 45) but not for one at (106, 45).
				bool __isAtOrAboveY__ = __cellY__ <= Y;
				
				return MathNodeContainer.And(__isCloseX__, __isAtOrAboveY__);
			};
			
			// Cells must not be null, because Where throws ArgumentNullException. The query is
			// lazy, so Any and OrderBy each run the test over Cells again.
			IEnumerable<TerrainCell_0> __landingCells__ = Cells.Where<TerrainCell_0>(__isLandingCell__);
			bool __landed__ = __landingCells__.Any<TerrainCell_0>();
			Vector2 __newPosition__;
			Vector2 __newSpeed__;
			if (__landed__)
			{
				// The qualifying cell with the smallest Y is chosen. OrderBy is stable, so on ties
				// the earliest cell in Cells wins.
				Func<TerrainCell_0, float> __orderKey__ = delegate(TerrainCell_0 Source_0)
				{
					Vector2 __cellPosition__;
					Vector2 __cellSize__;
					Source_0.getBounds(out __cellPosition__, out __cellSize__);
					//SplitNode Vector2
					float __cellX__;
					float __cellY__;
					MathNodeContainer.SplitVector2(__cellPosition__, out __cellX__, out __cellY__);
					return __cellY__;
				};
				
				//Sort Move|(Any) (LINQ)
				IEnumerable<TerrainCell_0> __orderBy__ = Enumerable.OrderBy<TerrainCell_0, float>(__landingCells__, __orderKey__);
				
				//First Move|(Any) (LINQ)
				TerrainCell_0 __first__ = __orderBy__.First<TerrainCell_0>();
				
				//GetBounds Move|(Any) (Terrain)
				Vector2 __firstSize__;
				// The worm takes that cell's position, not the moved point.
				__first__.getBounds(out __newPosition__, out __firstSize__);
				// Speed becomes the fixed vector (3.72529E-07, 0), so the next move barely leaves
				// the cell.
				__newSpeed__ = new Vector2(3.72529E-07f, 0f);
			} else
			{
				__newPosition__ = __nextPosition__;
				// Gravity is added after the move, so a changed speed first takes effect on the
				// next call.
				__newSpeed__ = Speed + __gravityStep__;
			}
			
			
			// The body point is offset by -9.999982 in Y; the gun and aim marker are placed from
			// it.
			Vector2 __bodyPosition__ = new Vector2(0f, -9.999982f) + __newPosition__;
			
			Vector2 __gunPosition__ = __gunArm__ + __bodyPosition__;
			
			// These rectangles and the group are created once and refilled here. Geometry is
			// therefore the same Group_0 instance on every call, and earlier references see the
			// new values.
			Group4_0 __group2__ = FState_Outputs_create_Group2_Group2_;
			Rect_0 __gunRect__ = FState_Outputs_create_Rect___1_Rect___1_;
			Color __color__ = Colors.ColorByIndex((int)System.Drawing.KnownColor.ControlDarkDark);
			// set excess parameters to default value
			Color __Color__ = default(Color);
			bool __Border__ = default(bool);
			__gunRect__.update(__gunPosition__, new Vector2(6.00002f, 5.999986f), __color__, __Color__, __Border__);
			Rect_0 __aimRect__ = FState_Outputs_create_Rect___2_Rect___2_;
			// The aim marker sits Bullet_Speed away from the gun, so its distance grows with
			// Bullet_Power.
			Vector2 __bulletSpeed__ = __direction__ * Bullet_Power;
			
			Vector2 __aimPosition__ = __gunPosition__ + __bulletSpeed__;
			
			// set excess parameters to default value
			Color __Color___1__ = default(Color);
			bool __Border___1__ = default(bool);
			__aimRect__.update(__aimPosition__, new Vector2(6.00002f, 5.999986f), __color__, __Color___1__, __Border___1__);
			Rect_0 __bodyRect__ = FState_Outputs_create_Rect_Rect_;
			// set excess parameters to default value
			Color __Color___2__ = default(Color);
			bool __Border___2__ = default(bool);
			__bodyRect__.update(__bodyPosition__, new Vector2(14.99996f, 15.00001f), __color__, __Color___2__, __Border___2__);
			// The fourth group slot is left empty: Cons drops the null.
			Geometry = __group2__.update(__gunRect__, __aimRect__, __bodyRect__, default(IRenderable));
			
			//SplitNode Vector2
			float __newX__;
			float __newY__;
			// Out_Of_Range becomes true once the new Y exceeds 500, but the worm is still moved
			// and stored.
			MathNodeContainer.SplitVector2(__newPosition__, out __newX__, out __newY__);
			
			//IsGreater (Float)
			Out_Of_Range = __newY__ > 500f;
			
			// State is written last, so every calculation above used the Position and Speed from
			// the start of the call.
			Position = __newPosition__;
			Speed = __newSpeed__;
			Gun_Position = __gunPosition__;
			Bullet_Speed = __bulletSpeed__;
			
			     
		}
	}
	
}
