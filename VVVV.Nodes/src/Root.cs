using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CrossGraphics;
using OpenTK;
using VVVV.Lib;
using VVVV.Lib.Animation;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Nodes;
using VVVV.Lib.Math;


namespace VVVV.Nodes
{
//node definition
    	public class Root_0
    	{
//input node Game at path Root(GameDLL)
    		public List<Game_0> Game;
//node InputHandler at path Root>Outputs>create
    		public InputHandler_0 FState_Outputs_create_InputHandler_InputHandler_;
//node Renderer at path Root>Outputs
    		public Direct2DRenderer FOutput_Outputs_create_Renderer_Renderer_;
//node Group at path Root>Outputs>create
    		public Group_0 FState_Outputs_create_Group_Group_;
    		public Root_0()
    		{
    			this.Game = new List<Game_0>();
    			this.FState_Outputs_create_InputHandler_InputHandler_ = new InputHandler_0();
    			this.FOutput_Outputs_create_Renderer_Renderer_ = new Direct2DRenderer();
    			this.FState_Outputs_create_Group_Group_ = new Group_0();
    		}
    		public void update()
    		{
    			//get output or state
    			Direct2DRenderer Renderer = this.FOutput_Outputs_create_Renderer_Renderer_;
    			Group_0 Geometry = this.FState_Outputs_create_Group_Group_;
    			List<Game_0> Input_Game = this.Game;
    			Func<Game_0> Game_0_Create = () => new Game_0();
    			// The game is created only when the list is empty, so at most one game exists at a
    			// time.
    			bool Input_Game_IsEmpty = Input_Game.Count < 1;
    			InputHandler_0 FState_Outputs_create_InputHandler_InputHandler_Getter0 = this.FState_Outputs_create_InputHandler_InputHandler_;
    			IKeyboardSensitive KeyboardSensitive;
    			float Accelerate;
    			// The shared input handler has to be updated before any game reads worm control
    			// data, or the worms would act on the previous frame's keys.
    			FState_Outputs_create_InputHandler_InputHandler_Getter0.update(out KeyboardSensitive, out Accelerate);
    			Func<Game_0, Tuple<bool, IRenderable>> Game_0_Update = (Game_0 Game_0) => {
    				bool Is_Game_Over;
    				IRenderable Game_Geometry;
    				Game_0.update(FState_Outputs_create_InputHandler_InputHandler_Getter0, out Is_Game_Over, out Game_Geometry);
    				return Tuple.Create(Is_Game_Over, Game_Geometry);
    				};
    			List<Game_0> OutputGame;
    			List<IRenderable> Game_Geometries;
    			// Each game returns a bool that tells the lifetime node whether to drop it. Here
    			// that bool is Is_Game_Over, so a finished game is removed and a new one is
    			// created on the following frame.
    			LifetimeNodes_0.LicenseToKill_for_Game_IRenderable(Input_Game, Game_0_Create, Input_Game_IsEmpty ? 1 : 0, Game_0_Update, out OutputGame, out Game_Geometries);
    			Geometry.update(Game_Geometries);
    			Color Background = Colors.ColorByIndex((int)System.Drawing.KnownColor.ControlText);
    			// The handler's keyboard group goes to the renderer here, and key events reach the
    			// KeyMatch nodes only through this path.
    			Renderer.Update(Geometry, null, KeyboardSensitive, Background);
    			this.Game = OutputGame;
    		}
    	}
//node definition
    	public class Game_0
    	{
//execute node Turn at path Root(GameDLL)
    		public Boolean Turn;
//execute node InputHandler at path Root(GameDLL)>create
    		public InputHandler_0 FState_Outputs_create_;
//execute node ShootingWorm at path Root(GameDLL)>create
    		public ShootingWorm_0 FState_Outputs_create_ShootingWorm_ShootingWorm_;
//execute node ShootingWorm~1 at path Root(GameDLL)>create
    		public ShootingWorm_0 FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_;
//execute node FlipFlop~4~5 at path Root(GameDLL)>create
    		public FlipFlop_0 FState_Outputs_create_FlipFlop45_FlipFlop45_;
//execute node Group~4 at path Root(GameDLL)>create
    		public Group4_0 FState_Outputs_create_Group4_Group4_;
//execute node Terrain at path Root(GameDLL)>create
    		public Terrain_0 FState_Outputs_create_Terrain_Terrain_;
    		public Game_0()
    		{
    			this.FState_Outputs_create_ = new InputHandler_0();
    			// Both worms share the same gravity. The only difference between them is their
    			// starting x (100 and 400).
    			this.FState_Outputs_create_ShootingWorm_ShootingWorm_ = new ShootingWorm_0(new Vector2(100, 0), 0.8299995f);
    			this.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_ = new ShootingWorm_0(new Vector2(400, 0), 0.8299995f);
    			this.FState_Outputs_create_FlipFlop45_FlipFlop45_ = new FlipFlop_0();
    			this.FState_Outputs_create_Group4_Group4_ = new Group4_0();
    			// The terrain has 100 columns of cells.
    			this.FState_Outputs_create_Terrain_Terrain_ = new Terrain_0(100);
    		}
    		public void update(InputHandler_0 Input_Handler, out Boolean Is_Game_Over, out IRenderable Geometry)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop45_FlipFlop45_;
    			ShootingWorm_0 State_ShootingWorm = this.FState_Outputs_create_ShootingWorm_ShootingWorm_;
    			bool Input_Turn = this.Turn;
    			InputHandler_0 Input_Handler_States = this.FState_Outputs_create_;
    			InputHandler_0 Input_Handler_Worm1;
    			InputHandler_0 Input_Handler_Worm2;
    			// Turn routes the per-game handler and the shared handler to the two worms. When
    			// Turn flips, the worms exchange which one gets live keys.
    			LogicFunctions_0.SwitchOutput(Input_Turn, Input_Handler_States, Input_Handler, out Input_Handler_Worm1, out Input_Handler_Worm2);
    			Terrain_0 FState_Outputs_create_Terrain_Terrain_Getter0 = this.FState_Outputs_create_Terrain_Terrain_;
    			List<TerrainCell_0> OutputCells;
    			IRenderable Terrain_Geometry;
    			// The terrain is updated before the worms, so both worms and their bullets test
    			// against the same cell list in this frame. Craters made this frame show up in the
    			// cells on the next update.
    			FState_Outputs_create_Terrain_Terrain_Getter0.update(out OutputCells, out Terrain_Geometry);
    			bool Out_Of_Range;
    			Group_0 Worm_Geometry;
    			bool End_of_Turn;
    			State_ShootingWorm.update(Input_Handler_Worm1, OutputCells, out Out_Of_Range, out Worm_Geometry, out End_of_Turn);
    			// The first worm firing sets the flip-flop and the second firing resets it. The
    			// next frame's Turn follows from this, so a worm's shot passes control on.
    			if (End_of_Turn)
    			{
    				OldFlipFlop.Set();
    			}
    			ShootingWorm_0 State_ShootingWorm_0 = this.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_;
    			bool Out_Of_Range_0;
    			Group_0 Worm_Geometry_0;
    			bool End_of_Turn_0;
    			State_ShootingWorm_0.update(Input_Handler_Worm2, OutputCells, out Out_Of_Range_0, out Worm_Geometry_0, out End_of_Turn_0);
    			if (End_of_Turn_0)
    			{
    				OldFlipFlop.Reset();
    			}
    			// The game is over as soon as either worm reports out of range.
    			Is_Game_Over = MathNodeContainer.Or(Out_Of_Range, Out_Of_Range_0);
    			Group4_0 State_Group4 = this.FState_Outputs_create_Group4_Group4_;
    			// Draw order is terrain first, then the first worm, then the second, so the worms
    			// appear over the terrain.
    			Geometry = State_Group4.update(Terrain_Geometry, Worm_Geometry, Worm_Geometry_0, null);
    			// The flip-flop is read after both worms have updated, so the new Turn only takes
    			// effect on the next frame.
    			this.Turn = OldFlipFlop.getState();
    		}
    	}
//node definition
    	public class InputHandler_0
    	{
//node Edge at path Root(GameDLL)>Inputs
    		public EdgeDetector FState_Inputs_Edge_;
//node AS3/Mathematics/Add (Join) CustomSignature at path Root(GameDLL)>Outputs
    		public Single FOutput_Outputs______2_;
//node Counter at path Root(GameDLL)>Outputs>create
    		public Counter_0 FState_Outputs_create_;
//node AS3/Mathematics/Or boolean at path Root(GameDLL)>Outputs
    		public Boolean FOutput_Outputs_Or_;
//node AS3/Mathematics/Multiply (Force Value) at path Root(GameDLL)>Outputs
    		public Single FOutput_Outputs______1_;
//node KeyMatch at path Root(GameDLL)>Outputs>create
    		public KeyMatch_0 FState_Outputs_create_KeyMatch_KeyMatch_;
//node KeyMatch~1 at path Root(GameDLL)>Outputs>create
    		public KeyMatch_0 FState_Outputs_create_KeyMatch___1_KeyMatch___1_;
//node GroupKeyboardSensitive at path Root(GameDLL)>Outputs>create
    		public GroupKeyboardSensitive_0 FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_;
//node KeyMatch~2 at path Root(GameDLL)>Outputs>create
    		public KeyMatch_0 FState_Outputs_create_KeyMatch___2_KeyMatch___2_;
//node KeyMatch~3 at path Root(GameDLL)>Outputs>create
    		public KeyMatch_0 FState_Outputs_create_KeyMatch___3_KeyMatch___3_;
    		public InputHandler_0()
    		{
    			this.FState_Inputs_Edge_ = new EdgeDetector();
    			this.FState_Outputs_create_ = new Counter_0();
    			this.FState_Outputs_create_KeyMatch_KeyMatch_ = new KeyMatch_0((int)Keys.A);
    			this.FState_Outputs_create_KeyMatch___1_KeyMatch___1_ = new KeyMatch_0((int)Keys.D);
    			this.FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_ = new GroupKeyboardSensitive_0();
    			this.FState_Outputs_create_KeyMatch___2_KeyMatch___2_ = new KeyMatch_0((int)Keys.W);
    			this.FState_Outputs_create_KeyMatch___3_KeyMatch___3_ = new KeyMatch_0((int)Keys.Space);
    		}
    		public void update(out IKeyboardSensitive KeyboardSensitive, out Single Accelerate)
    		{
    			Counter_0 OldCounter = this.FState_Outputs_create_;
    			KeyMatch_0 FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0 = this.FState_Outputs_create_KeyMatch___3_KeyMatch___3_;
    			Boolean Space_Held = FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0.update();
    			// The counter advances once per frame while Space is held, because KeyMatch
    			// reports a held state, not a press event.
    			if (Space_Held)
    			{
    				OldCounter.Up();
    			}
    			int Frames_Held = OldCounter.getValue();
    			// The charge is capped: once Space has been held for 100 frames, the shot fires on
    			// its own and the counter restarts.
    			Boolean Full_Charge = Frames_Held >= 100;
    			EdgeDetector Edge = this.FState_Inputs_Edge_;
    			Boolean Space_Pressed;
    			Boolean Space_Released;
    			// The second output of the edge detector is taken as the release of Space, so a
    			// shot fires either on release or on reaching the cap. Swapping the two outputs
    			// would fire the shot on press instead.
    			Edge.Edge(Space_Held, out Space_Pressed, out Space_Released);
    			// This flag is both the shot trigger and the counter reset. The power for this
    			// frame was already read into Frames_Held above, so the reset does not zero the
    			// shot that is firing.
    			Boolean Shoot = MathNodeContainer.Or(Full_Charge, Space_Released);
    			if (Shoot)
    			{
    				OldCounter.Reset();
    			}
    			GroupKeyboardSensitive_0 FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0 = this.FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_;
    			KeyMatch_0 FState_Outputs_create_KeyMatch_KeyMatch_Getter0 = this.FState_Outputs_create_KeyMatch_KeyMatch_;
    			Boolean A_Held = FState_Outputs_create_KeyMatch_KeyMatch_Getter0.update();
    			KeyMatch_0 FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0 = this.FState_Outputs_create_KeyMatch___1_KeyMatch___1_;
    			Boolean D_Held = FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0.update();
    			KeyMatch_0 FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0 = this.FState_Outputs_create_KeyMatch___2_KeyMatch___2_;
    			Boolean W_Held = FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0.update();
    			// Every KeyMatch has to be in this group, because the group is the only sensitive
    			// returned to the renderer. A key left out would never see its down or up events,
    			// and its flag would never change.
    			IEnumerable<IKeyboardSensitive> KeyMatches = CollectionNodes.Cons<IKeyboardSensitive>(FState_Outputs_create_KeyMatch_KeyMatch_Getter0, FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0, FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0, FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0);
    			FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0.update(Enumerable.ToList<IKeyboardSensitive>(KeyMatches));
    			// Holding W yields a fixed Accelerate value of 9.63. It goes out to the
    			// caller only and takes no part in the steer, power or shoot data.
    			Accelerate = W_Held ? 9.63f : 0.0f;
    			Single Steer_Direction = (A_Held ? 1 : 0) - (D_Held ? 1 : 0);
    			// Steer is +0.01 per frame while A is held and -0.01 while D is held,
    			// and it is zero when both or neither are held. The odd float factor is kept as it
    			// stands.
    			this.FOutput_Outputs______2_ = Steer_Direction * 0.010000123f;
    			this.FOutput_Outputs_Or_ = Shoot;
    			// Shot power grows with the number of frames Space has been held, computed before
    			// the reset above. For example, 40 frames give about 20, and a full charge of 100
    			// frames gives about 50.
    			this.FOutput_Outputs______1_ = 0.49999994f * Frames_Held;
    			KeyboardSensitive = FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0;
    		}
    		public void OnKeyPress()
    		{
    		}
    		public void OnKeyDown()
    		{
    		}
    		public void OnKeyUp()
    		{
    		}
    		public void getWormControlData(out Single Steer, out Single Shoot_Power, out Boolean Shoot)
    		{
    			//get output or state
    			Steer = this.FOutput_Outputs______2_;
    			Shoot_Power = this.FOutput_Outputs______1_;
    			Shoot = this.FOutput_Outputs_Or_;
    		}
    	}
//node definition
    	public class Counter_0
    	{
//input node Value at path Root(GameDLL)>Outputs>create>Counter
    		public Int32 Value;
    		public Counter_0()
    		{
    		}
    		public void update()
    		{
    		}
    		public void Up()
    		{
    			//get output or state
    			Int32 Input_Value = this.Value;
    			// There is no bounds check, so the counter relies on callers resetting it.
    			// InputHandler does this at 100.
    			this.Value = Input_Value + 1;
    		}
    		public void Down()
    		{
    			//get output or state
    			Int32 Input_Value = this.Value;
    			this.Value = Input_Value - 1;
    		}
    		public void Reset()
    		{
    			this.Value = 0;
    		}
    		public int getValue()
    		{
    			//get output or state
    			Int32 Input_Value = this.Value;
    			return Input_Value;
    		}
    	}
//node definition
    	public class KeyMatch_0
    		: VVVV.Lib.Graphics.CrossGraphics.IKeyboardSensitive
    	{
//input node direct Key Code at path Root(GameDLL)>Outputs>create>KeyMatch
    		public Int32 FKey_Code_Inlets_;
//node FlipFlop at path Root(GameDLL)>Outputs>create>KeyMatch
    		public FlipFlop_0 FState_Outputs_create_FlipFlop_FlipFlop_;
    		public KeyMatch_0(Int32 Key_Code)
    		{
    			this.FKey_Code_Inlets_ = Key_Code;
    			this.FState_Outputs_create_FlipFlop_FlipFlop_ = new FlipFlop_0();
    		}
    		public bool update()
    		{
    			//get output or state
    			FlipFlop_0 FState_Outputs_create_FlipFlop_FlipFlop_Getter0 = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			return FState_Outputs_create_FlipFlop_FlipFlop_Getter0.getState();
    		}
    		public virtual void OnKeyPress(VVVV.Utils.Input.KeyPressNotification Key_Press)
    		{
    		}
    		public virtual void OnKeyDown(VVVV.Utils.Input.KeyDownNotification Key_Down)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			Keys Key;
    			VVVV.Lib.Input.KeyboardNodes.Split(Key_Down, out Key);
    			Int32 Input_Key_Code = this.FKey_Code_Inlets_;
    			// Only the key code set in the constructor affects this flip-flop. Other keys pass
    			// through without changing anything.
    			if ((int)Key == Input_Key_Code)
    			{
    				OldFlipFlop.Set();
    			}
    		}
    		public virtual void OnKeyUp(VVVV.Utils.Input.KeyUpNotification Key_Up)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			Keys Key;
    			VVVV.Lib.Input.KeyboardNodes.Split(Key_Up, out Key);
    			Int32 Input_Key_Code = this.FKey_Code_Inlets_;
    			if ((int)Key == Input_Key_Code)
    			{
    				// On key up the flag is cleared, so update() reports true exactly while the
    				// key is down.
    				OldFlipFlop.Reset();
    			}
    		}
    	}
//node definition
    	public class FlipFlop_0
    	{
//execute node Merge at path Root(GameDLL)>Outputs>create>KeyMatch>FlipFlop
    		public Merge_0 FState_Outputs_create_Merge_Merge_;
    		public FlipFlop_0()
    		{
    			this.FState_Outputs_create_Merge_Merge_ = new Merge_0();
    		}
    		public Boolean getState()
    		{
    			//get output or state
    			Merge_0 FState_Outputs_create_Merge_Merge_Getter0 = this.FState_Outputs_create_Merge_Merge_;
    			return FState_Outputs_create_Merge_Merge_Getter0.update();
    		}
    		public void Set()
    		{
    			//get output or state
    			Merge_0 FState_Outputs_create_Merge_Merge_Getter0 = this.FState_Outputs_create_Merge_Merge_;
    			// Set and Reset write to the same stored bool, so the last call within a frame
    			// wins.
    			FState_Outputs_create_Merge_Merge_Getter0.Op1(true);
    		}
    		public void Reset()
    		{
    			//get output or state
    			Merge_0 FState_Outputs_create_Merge_Merge_Getter0 = this.FState_Outputs_create_Merge_Merge_;
    			FState_Outputs_create_Merge_Merge_Getter0.Op2(false);
    		}
    	}
//node definition
    	public class Merge_0
    	{
//input node pin Input at path Root(GameDLL)>Outputs>create>KeyMatch>FlipFlop>Merge
    		public Boolean Input;
    		public Merge_0()
    		{
    		}
    		public bool update()
    		{
    			//get output or state
    			Boolean Input = this.Input;
    			return Input;
    		}
    		public void Op1(bool Input)
    		{
    			this.Input = Input;
    		}
    		public void Op2(bool Input)
    		{
    			this.Input = Input;
    		}
    		public void Op3(bool Input)
    		{
    			this.Input = Input;
    		}
    	}
//node definition
    	public class GroupKeyboardSensitive_0
    		: VVVV.Lib.Graphics.CrossGraphics.IKeyboardSensitive
    	{
//node direct Keyboard Sensitives at path Root(GameDLL)>Outputs>create>GroupKeyboardSensitive
    		public List<IKeyboardSensitive> FKeyboardSensitives_Inlets_;
//node Length at path Root(GameDLL)>Outputs>create>GroupKeyboardSensitive
    		public Int32 FOutput_Outputs_Length_;
    		public GroupKeyboardSensitive_0()
    		{
    		}
    		public void update(List<IKeyboardSensitive> KeyboardSensitives)
    		{
    			//split inlets
    			this.FKeyboardSensitives_Inlets_ = KeyboardSensitives;
    			//assign results to outlets
    			this.FOutput_Outputs_Length_ = KeyboardSensitives.Count;
    		}
    		public virtual void OnKeyPress(VVVV.Utils.Input.KeyPressNotification Key_Press)
    		{
    			//get output or state
    			Int32 Input_Length = this.FOutput_Outputs_Length_;
    			List<IKeyboardSensitive> FKeyboardSensitives_Inlets_Getter0 = this.FKeyboardSensitives_Inlets_;
    			// The loop runs over the length stored by update() and not the current list count,
    			// so update() has to run before any key event arrives, or the list is null.
    			for (int i = 0; i < Input_Length; i++)
    			{
    				IKeyboardSensitive GroupKeyboardSensitive_Item = FKeyboardSensitives_Inlets_Getter0[i];
    				GroupKeyboardSensitive_Item.OnKeyPress(Key_Press);
    			}
    		}
    		public virtual void OnKeyDown(VVVV.Utils.Input.KeyDownNotification Key_Down)
    		{
    			//get output or state
    			Int32 Input_Length = this.FOutput_Outputs_Length_;
    			List<IKeyboardSensitive> FKeyboardSensitives_Inlets_Getter0 = this.FKeyboardSensitives_Inlets_;
    			for (int i = 0; i < Input_Length; i++)
    			{
    				IKeyboardSensitive GroupKeyboardSensitive_Item = FKeyboardSensitives_Inlets_Getter0[i];
    				GroupKeyboardSensitive_Item.OnKeyDown(Key_Down);
    			}
    		}
    		public virtual void OnKeyUp(VVVV.Utils.Input.KeyUpNotification Key_Up)
    		{
    			//get output or state
    			Int32 Input_Length = this.FOutput_Outputs_Length_;
    			List<IKeyboardSensitive> FKeyboardSensitives_Inlets_Getter0 = this.FKeyboardSensitives_Inlets_;
    			for (int i = 0; i < Input_Length; i++)
    			{
    				IKeyboardSensitive GroupKeyboardSensitive_Item = FKeyboardSensitives_Inlets_Getter0[i];
    				GroupKeyboardSensitive_Item.OnKeyUp(Key_Up);
    			}
    		}
    	}
//node definition
    	public class ShootingWorm_0
    	{
//execute node Bullet at path Root(GameDLL)>create>ShootingWorm
    		public List<Bullet_0> Bullet;
//execute direct Gravity at path Root(GameDLL)>create>ShootingWorm
    		public Single FGravity_Inlets_;
//execute node Group~2 at path Root(GameDLL)>create>ShootingWorm
    		public Group4_0 FState_Outputs_create_Group2_Group2_;
//execute node Worm at path Root(GameDLL)>create>ShootingWorm
    		public Worm_0 FState_Outputs_create_Worm_Worm_;
//execute node Group at path Root(GameDLL)>create>ShootingWorm
    		public Group_0 FState_Outputs_create_Group_Group_;
    		public ShootingWorm_0(Vector2 Position, Single Gravity)
    		{
    			this.Bullet = new List<Bullet_0>();
    			this.FGravity_Inlets_ = Gravity;
    			this.FState_Outputs_create_Group2_Group2_ = new Group4_0();
    			this.FState_Outputs_create_Worm_Worm_ = new Worm_0(Position, Gravity);
    			this.FState_Outputs_create_Group_Group_ = new Group_0();
    		}
    		public void update(InputHandler_0 Input_Handler, IEnumerable<TerrainCell_0> Cells, out Boolean Out_Of_Range, out Group_0 Geometry, out Boolean End_of_Turn)
    		{
    			Vector2 Gun_Position;
    			Vector2 Bullet_Speed;
    			//get output or state
    			Worm_0 FState_Outputs_create_Worm_Worm_Getter0 = this.FState_Outputs_create_Worm_Worm_;
    			Single Steer;
    			Single Shoot_Power;
    			Boolean Shoot;
    			Input_Handler.getWormControlData(out Steer, out Shoot_Power, out Shoot);
    			Group_0 Worm_Geometry;
    			FState_Outputs_create_Worm_Worm_Getter0.update(Steer, Shoot_Power, Cells, out Gun_Position, out Worm_Geometry, out Bullet_Speed, out Out_Of_Range);
    			Group4_0 State_Group4 = this.FState_Outputs_create_Group2_Group2_;
    			Group_0 State_Group = this.FState_Outputs_create_Group_Group_;
    			List<Bullet_0> Input_Bullet = this.Bullet;
    			Single FGravity_Inlets_Getter0 = this.FGravity_Inlets_;
    			Func<Bullet_0> Bullet_0_Create = () => {
    				// These values are captured by the closure, which is why they are assigned
    				// before the lifetime node calls this.
    				return new Bullet_0(Gun_Position, Bullet_Speed, FGravity_Inlets_Getter0);
    				};
    			Func<Bullet_0, Tuple<bool, IRenderable>> Bullet_0_Update = (Bullet_0 Bullet_0) => {
    				bool Has_Detonated;
    				IRenderable Bullet_Geometry;
    				// A bullet reports true when it has detonated, and the lifetime node then
    				// drops it from the list.
    				Bullet_0.update(Cells, out Has_Detonated, out Bullet_Geometry);
    				return Tuple.Create(Has_Detonated, Bullet_Geometry);
    				};
    			List<Bullet_0> OutputBullet;
    			List<IRenderable> Bullet_Geometries;
    			// A new bullet is spawned on each frame that the shot flag is set. It starts from
    			// the gun position and speed computed this frame, which is why the create lambda
    			// captures those values after the worm update.
    			LifetimeNodes_0.LicenseToKill(Input_Bullet, Bullet_0_Create, Shoot ? 1 : 0, Bullet_0_Update, out OutputBullet, out Bullet_Geometries);
    			State_Group.update(Bullet_Geometries);
    			// The worm geometry is drawn beneath its bullets.
    			Geometry = State_Group4.update(Worm_Geometry, State_Group, null, null);
    			this.Bullet = OutputBullet;
    			// The end of the turn is the same signal as firing, so the turn changes on the
    			// very frame the shot leaves the worm.
    			End_of_Turn = Shoot;
    		}
    		public void updateInputData()
    		{
    		}
    	}
//node definition
    	public class Bullet_0
    	{
//execute direct Initial Position at path Root(GameDLL)>create>ShootingWorm>Bullet
    		public Vector2 FInitial_Position_Inlets_;
//execute direct Gravity at path Root(GameDLL)>create>ShootingWorm>Bullet
    		public Single FGravity_Inlets_;
//execute node Integrator at path Root(GameDLL)>create>ShootingWorm>Bullet
    		public Integrator_0 FState_Outputs_create_Integrator_Integrator_;
//execute node Integrator~1 at path Root(GameDLL)>create>ShootingWorm>Bullet
    		public Integrator_0 FState_Outputs_create_Integrator___1_Integrator___1_;
//execute node Rect at path Root(GameDLL)>create>ShootingWorm>Bullet
    		public Rect_0 FState_Outputs_create_Rect_Rect_;
    		public Bullet_0(Vector2 Initial_Position, Vector2 Speed, Single Gravity)
    		{
    			this.FInitial_Position_Inlets_ = Initial_Position;
    			this.FGravity_Inlets_ = Gravity;
    			this.FState_Outputs_create_Integrator_Integrator_ = new Integrator_0(Initial_Position);
    			this.FState_Outputs_create_Integrator___1_Integrator___1_ = new Integrator_0(Speed);
    			this.FState_Outputs_create_Rect_Rect_ = new Rect_0();
    		}
    		public void update(IEnumerable<TerrainCell_0> Cells, out Boolean Has_Detonated, out IRenderable Geometry)
    		{
    			Integrator_0 State_Integrator = this.FState_Outputs_create_Integrator_Integrator_;
    			Integrator_0 State_Integrator_0 = this.FState_Outputs_create_Integrator___1_Integrator___1_;
    			Single Gravity = this.FGravity_Inlets_;
    			// Velocity is updated first and position second, using the new velocity:
    			// semi-implicit Euler with a step of one frame. With gravity 0.83, a bullet
    			// starting at rest has velocity y 0.83 and moves 0.83 in the first frame, then
    			// 1.66 in the next.
    			Vector2 Velocity = State_Integrator_0.update(new Vector2(0, Gravity));
    			Vector2 Position = State_Integrator.update(Velocity);
    			Func<TerrainCell_0, bool> IsWithinCell = (TerrainCell_0 Source) => {
    				Vector2 Cell_Position;
    				Vector2 Cell_Size;
    				Source.getBounds(out Cell_Position, out Cell_Size);
    				return HelperNodes_0.isWithin(Position, Cell_Position, Cell_Size);
    				};
    			// The bullet counts as having hit the terrain if its position falls inside the
    			// bounds of any cell.
    			Boolean Has_Hit = Cells.Any(IsWithinCell);
    			IEnumerable<TerrainCell_0> Crater_Candidates;
    			// Only a hit lets the crater step see the cells. Otherwise the list is empty and
    			// no cell is marked.
    			if (Has_Hit)
    			{
    				Crater_Candidates = Cells;
    			}
    			else
    			{
    				Crater_Candidates = Enumerable.Empty<TerrainCell_0>();
    			}
    			Func<TerrainCell_0, int, bool> IsWithinCrater = (TerrainCell_0 Source_0, int Index) => {
    				Vector2 Cell_Position;
    				Vector2 Cell_Size;
    				Source_0.getBounds(out Cell_Position, out Cell_Size);
    				// A cell is marked hit when its first bounds point lies within radius 50 of
    				// the bullet position. The test checks that one point only, not the whole
    				// cell.
    				return HelperNodes_0.isWithinCircle(Cell_Position, Position, 50);
    				};
    			Action<TerrainCell_0> Set = (TerrainCell_0 Source_1) => {
    				Source_1.setIsHit();
    				};
    			Enumerable.Where<TerrainCell_0>(Crater_Candidates, IsWithinCrater).ForEach<TerrainCell_0>(Set);
    			Vector2 FInitial_Position_Inlets_Getter0 = this.FInitial_Position_Inlets_;
    			Single Distance = (FInitial_Position_Inlets_Getter0 - Position).LengthFast;
    			// A bullet that has travelled more than 1876 units in a straight line from its
    			// spawn point also counts as detonated, so shots that miss are eventually removed.
    			Has_Detonated = MathNodeContainer.Or(Distance > 1876, Has_Hit);
    			Rect_0 State_Rect = this.FState_Outputs_create_Rect_Rect_;
    			Color Color = Colors.ColorByIndex((int)System.Drawing.KnownColor.ControlDark);
    			// The bullet is drawn as a square about 3 by 3, centred on the current position.
    			Vector2 Size = new Vector2(2.999998f, 2.999998f);
    			Color Border_Color = default(Color);
    			Boolean Border = default(Boolean);
    			State_Rect.update(Position, Size, Color, Border_Color, Border);
    			Geometry = State_Rect;
    		}
    		public void getGeometry()
    		{
    		}
    		public void getIsOutOfRange()
    		{
    		}
    		public void setDead()
    		{
    		}
    	}
//node definition
    	public class Integrator_0
    	{
//input node Value at path Root(GameDLL)>create>ShootingWorm>Bullet>Integrator
    		public Vector2 Value;
    		public Integrator_0(Vector2 Initial_Value)
    		{
    			this.Value = Initial_Value;
    		}
    		public Vector2 update(Vector2 Offset)
    		{
    			//get output or state
    			Vector2 Input_Value = this.Value;
    			// The offset is added before the value is returned, so the first update already
    			// returns the initial value plus one step.
    			Vector2 New_Value = Input_Value + Offset;
    			this.Value = New_Value;
    			return New_Value;
    		}
    		public void reset(Vector2 Reset_Value)
    		{
    			this.Value = Reset_Value;
    		}
    	}
//node definition
    	public class Integrator_for_Real_0
    	{
//input node Value at path Root(GameDLL)>create>ShootingWorm>Bullet>Integrator~1
    		public Single Value;
    		public Integrator_for_Real_0(Single Initial_Value)
    		{
    			this.Value = Initial_Value;
    		}
    		public Single update(Single Offset)
    		{
    			//get output or state
    			Single Input_Value = this.Value;
    			Single New_Value = Input_Value + Offset;
    			this.Value = New_Value;
    			return New_Value;
    		}
    		public void reset(Single Reset_Value)
    		{
    			this.Value = Reset_Value;
    		}
    	}
}
