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
    			List<Game_0> ListOfGame = new List<Game_0>();
    			this.Game = ListOfGame;
    			InputHandler_0 State_InputHandler = new InputHandler_0();
    			this.FState_Outputs_create_InputHandler_InputHandler_ = State_InputHandler;
    			Direct2DRenderer Direct2DRenderer_VVVV = new Direct2DRenderer();
    			this.FOutput_Outputs_create_Renderer_Renderer_ = Direct2DRenderer_VVVV;
    			Group_0 State_Group = new Group_0();
    			this.FState_Outputs_create_Group_Group_ = State_Group;
    		}
    		public void update()
    		{
    			//get output or state
    			Direct2DRenderer Renderer = this.FOutput_Outputs_create_Renderer_Renderer_;
    			Group_0 Geometry = this.FState_Outputs_create_Group_Group_;
    			List<Game_0> Input_Game = this.Game;
    			Func<Game_0> Game_0_Create = () => {
    				Game_0 @for = new Game_0();
    				return @for;
    				};
    			int Input_Game_Count = Input_Game.Count;
    			// The game is created only when the list is empty, so at most one game exists at a
    			// time. The name reads the opposite way to the test: the flag is true when the
    			// count is below 1.
    			bool Input_Game_Count_IsGreaterOrEqual = Input_Game_Count < 1;
    			InputHandler_0 FState_Outputs_create_InputHandler_InputHandler_Getter0 = this.FState_Outputs_create_InputHandler_InputHandler_;
    			IKeyboardSensitive _out;
    			float _out_0;
    			// The shared input handler has to be updated before any game reads worm control
    			// data, or the worms would act on the previous frame's keys.
    			FState_Outputs_create_InputHandler_InputHandler_Getter0.update(out _out, out _out_0);
    			Func<Game_0, Tuple<bool, IRenderable>> Game_0_Update = (Game_0 Game_0) => {
    				bool _out_out;
    				IRenderable _out_out_0;
    				Game_0.update(FState_Outputs_create_InputHandler_InputHandler_Getter0, out _out_out, out _out_out_0);
    				Tuple<bool, IRenderable> Game_0_Output = Tuple.Create(_out_out, _out_out_0);
    				return Game_0_Output;
    				};
    			List<Game_0> OutputGame;
    			List<IRenderable> _out_1;
    			// Each game returns a bool that tells the lifetime node whether to drop it. Here
    			// that bool is Is_Game_Over, so a finished game is removed and a new one is
    			// created on the following frame.
    			LifetimeNodes_0.LicenseToKill_for_Game_IRenderable(Input_Game, Game_0_Create, Input_Game_Count_IsGreaterOrEqual ? 1 : 0, Game_0_Update, out OutputGame, out _out_1);
    			Geometry.update(_out_1);
    			Color White = Colors.ColorByIndex(10);
    			// The handler's keyboard group goes to the renderer here, and key events reach the
    			// KeyMatch nodes only through this path.
    			Renderer.Update((IRenderable)Geometry, null, _out, White);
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
    			InputHandler_0 State_InputHandler = new InputHandler_0();
    			this.FState_Outputs_create_ = State_InputHandler;
    			Vector2 Vector2 = new Vector2(100, 0);
    			// Both worms share the same gravity. The only difference between them is their
    			// starting x (100 and 400).
    			ShootingWorm_0 State_ShootingWorm = new ShootingWorm_0(Vector2, 0.8299995f);
    			this.FState_Outputs_create_ShootingWorm_ShootingWorm_ = State_ShootingWorm;
    			Vector2 Vector2_0 = new Vector2(400, 0);
    			ShootingWorm_0 State_ShootingWorm_0 = new ShootingWorm_0(Vector2_0, 0.8299995f);
    			this.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_ = State_ShootingWorm_0;
    			FlipFlop_0 State_FlipFlop = new FlipFlop_0();
    			this.FState_Outputs_create_FlipFlop45_FlipFlop45_ = State_FlipFlop;
    			Group4_0 State_Group4 = new Group4_0();
    			this.FState_Outputs_create_Group4_Group4_ = State_Group4;
    			// The argument 100 is passed to Terrain as given, and its meaning is set inside
    			// Terrain.
    			Terrain_0 State_Terrain = new Terrain_0(100);
    			this.FState_Outputs_create_Terrain_Terrain_ = State_Terrain;
    		}
    		public void update(InputHandler_0 Input_Handler, out Boolean Is_Game_Over, out IRenderable Geometry)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop45_FlipFlop45_;
    			ShootingWorm_0 State_ShootingWorm = this.FState_Outputs_create_ShootingWorm_ShootingWorm_;
    			bool Input_Turn = this.Turn;
    			InputHandler_0 Input_Handler_States = this.FState_Outputs_create_;
    			InputHandler_0 Input_Handler____________0_____________;
    			InputHandler_0 Input_Handler____________1_____________;
    			// Turn routes the per-game handler and the shared handler to the two worms. When
    			// Turn flips, the worms exchange which one gets live keys.
    			LogicFunctions_0.SwitchOutput(Input_Turn, Input_Handler_States, Input_Handler, out Input_Handler____________0_____________, out Input_Handler____________1_____________);
    			Terrain_0 FState_Outputs_create_Terrain_Terrain_Getter0 = this.FState_Outputs_create_Terrain_Terrain_;
    			List<TerrainCell_0> OutputCells;
    			IRenderable Geometry_0;
    			// The terrain is updated before the worms, so both worms and their bullets test
    			// against the same cell list in this frame. Craters made this frame show up in the
    			// cells on the next update.
    			FState_Outputs_create_Terrain_Terrain_Getter0.update(out OutputCells, out Geometry_0);
    			bool _out;
    			Group_0 _out_0;
    			bool _out_1;
    			State_ShootingWorm.update(Input_Handler____________0_____________, OutputCells, out _out, out _out_0, out _out_1);
    			FlipFlop_0 _out_2;
    			// The first worm firing sets the flip-flop and the second firing resets it. The
    			// next frame's Turn follows from this, so a worm's shot passes control on.
    			if (_out_1)
    			{
    				OldFlipFlop.Set();
    				_out_2 = OldFlipFlop;
    			}
    			else
    			{
    				_out_2 = OldFlipFlop;
    			}
    			FlipFlop_0 Input_Flip1 = OldFlipFlop;
    			ShootingWorm_0 State_ShootingWorm_0 = this.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_;
    			bool _out_3;
    			Group_0 _out_4;
    			bool _out_5;
    			State_ShootingWorm_0.update(Input_Handler____________1_____________, OutputCells, out _out_3, out _out_4, out _out_5);
    			FlipFlop_0 _out_6;
    			if (_out_5)
    			{
    				Input_Flip1.Reset();
    				_out_6 = Input_Flip1;
    			}
    			else
    			{
    				_out_6 = Input_Flip1;
    			}
    			// The game is over as soon as either worm reports out of range.
    			bool IsGameOver = (Boolean)(MathNodeContainer.Or(_out, _out_3));
    			Group4_0 State_Group4 = this.FState_Outputs_create_Group4_Group4_;
    			// Draw order is terrain first, then the first worm, then the second, so the worms
    			// appear over the terrain.
    			Group_0 Geometry_1 = (Group_0)(State_Group4.update(Geometry_0, _out_0, _out_4, null));
    			FlipFlop_0 FState_Outputs_create_FlipFlop45_FlipFlop45_Getter0 = this.FState_Outputs_create_FlipFlop45_FlipFlop45_;
    			// The flip-flop is read after both worms have updated, so the new Turn only takes
    			// effect on the next frame.
    			bool _out_7 = (Boolean)(FState_Outputs_create_FlipFlop45_FlipFlop45_Getter0.getState());
    			this.Turn = _out_7;
    			Is_Game_Over = IsGameOver;
    			Geometry = Geometry_1;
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
    			EdgeDetector State_Edge = new EdgeDetector();
    			this.FState_Inputs_Edge_ = State_Edge;
    			Counter_0 State_Counter = new Counter_0();
    			this.FState_Outputs_create_ = State_Counter;
    			KeyMatch_0 State_KeyMatch = new KeyMatch_0(65);
    			this.FState_Outputs_create_KeyMatch_KeyMatch_ = State_KeyMatch;
    			KeyMatch_0 State_KeyMatch_0 = new KeyMatch_0(68);
    			this.FState_Outputs_create_KeyMatch___1_KeyMatch___1_ = State_KeyMatch_0;
    			GroupKeyboardSensitive_0 State_GroupKeyboardSensitive = new GroupKeyboardSensitive_0();
    			this.FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_ = State_GroupKeyboardSensitive;
    			KeyMatch_0 State_KeyMatch_1 = new KeyMatch_0(87);
    			this.FState_Outputs_create_KeyMatch___2_KeyMatch___2_ = State_KeyMatch_1;
    			KeyMatch_0 State_KeyMatch_2 = new KeyMatch_0(32);
    			this.FState_Outputs_create_KeyMatch___3_KeyMatch___3_ = State_KeyMatch_2;
    		}
    		public void update(out IKeyboardSensitive KeyboardSensitive, out Single Accelerate)
    		{
    			Counter_0 OldCounter = this.FState_Outputs_create_;
    			KeyMatch_0 FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0 = this.FState_Outputs_create_KeyMatch___3_KeyMatch___3_;
    			Boolean _out_out = (Boolean)(FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0.update());
    			//use an intermediate counter because of MultipleOutTypes
    			Counter_0 Output_0;
    			// The counter advances once per frame while Space (32) is held, because KeyMatch
    			// reports a held state, not a press event.
    			if (_out_out)
    			{
    				OldCounter.Up();
    				Output_0 = OldCounter;
    			}
    			else
    			{
    				Output_0 = OldCounter;
    			}
    			int _out;
    			_out = Output_0.getValue();
    			// The charge is capped: once Space has been held for 100 frames, the shot fires on
    			// its own and the counter restarts.
    			Boolean _out_0 = (Boolean)(_out >= 100);
    			EdgeDetector Edge = (EdgeDetector)(this.FState_Inputs_Edge_);
    			Boolean _out_1;
    			Boolean _out_2;
    			// The second output of the edge detector is taken as the release of Space, so a
    			// shot fires either on release or on reaching the cap. Swapping the two outputs
    			// would fire the shot on press instead.
    			Edge.Edge(_out_out, out _out_1, out _out_2);
    			// This flag is both the shot trigger and the counter reset. The power for this
    			// frame was already read into _out at line 219, so the reset does not zero the
    			// shot that is firing.
    			Boolean _out_3 = (Boolean)(MathNodeContainer.Or(_out_0, _out_2));
    			//use an intermediate counter because of MultipleOutTypes
    			Counter_0 Output_0_0;
    			if (_out_3)
    			{
    				Output_0.Reset();
    				Output_0_0 = Output_0;
    			}
    			else
    			{
    				Output_0_0 = Output_0;
    			}
    			GroupKeyboardSensitive_0 FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0 = this.FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_;
    			KeyMatch_0 FState_Outputs_create_KeyMatch_KeyMatch_Getter0 = this.FState_Outputs_create_KeyMatch_KeyMatch_;
    			Boolean _out_out_0 = (Boolean)(FState_Outputs_create_KeyMatch_KeyMatch_Getter0.update());
    			KeyMatch_0 FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0 = this.FState_Outputs_create_KeyMatch___1_KeyMatch___1_;
    			Boolean _out_out_1 = (Boolean)(FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0.update());
    			KeyMatch_0 FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0 = this.FState_Outputs_create_KeyMatch___2_KeyMatch___2_;
    			Boolean _out_out_2 = (Boolean)(FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0.update());
    			IEnumerable<IKeyboardSensitive> _out_out_3;
    			// Every KeyMatch has to be in this group, because the group is the only sensitive
    			// returned to the renderer. A key left out would never see its down or up events,
    			// and its flag would never change.
    			_out_out_3 = (CollectionNodes.Cons<IKeyboardSensitive>(FState_Outputs_create_KeyMatch_KeyMatch_Getter0, FState_Outputs_create_KeyMatch___1_KeyMatch___1_Getter0, FState_Outputs_create_KeyMatch___2_KeyMatch___2_Getter0, FState_Outputs_create_KeyMatch___3_KeyMatch___3_Getter0));
    			List<IKeyboardSensitive> _out_out_4 = Enumerable.ToList<IKeyboardSensitive>(_out_out_3);
    			FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0.update(_out_out_4);
    			// Holding W (87) yields a fixed Accelerate value of 9.63. It goes out to the
    			// caller only and takes no part in the steer, power or shoot data.
    			Single _out_1_0 = (Single)(_out_out_2 ? 9.63f : 0.0f);
    			int _out_2_0;
    			int InterpolationValue = 0;
    			_out_2_0 = InterpolationValue - (_out_out_1 ? 1 : 0);
    			Single _out_3_0 = (Single)((_out_out_0 ? 1 : 0) + _out_2_0);
    			// Steer is +0.01 per frame while A (65) is held and -0.01 while D (68) is held,
    			// and it is zero when both or neither are held. The odd float factor is kept as it
    			// stands.
    			Single _out_10_0 = (Single)(_out_3_0 * 0.010000123f);
    			this.FOutput_Outputs______2_ = _out_10_0;
    			this.FOutput_Outputs_Or_ = _out_3;
    			// Shot power grows with the number of frames Space has been held, computed before
    			// the reset above. For example, 40 frames give about 20, and the maximum of 99
    			// frames gives about 49.5.
    			Single _out_12 = (Single)(0.49999994f * _out);
    			this.FOutput_Outputs______1_ = _out_12;
    			KeyboardSensitive = FState_Outputs_create_GroupKeyboardSensitive_GroupKeyboardSensitive_Getter0;
    			Accelerate = _out_1_0;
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
    			Single Output_Outputs______2 = (Single)(this.FOutput_Outputs______2_);
    			Single Output_Outputs______1 = (Single)(this.FOutput_Outputs______1_);
    			Boolean Output_Outputs_Or = (Boolean)(this.FOutput_Outputs_Or_);
    			Steer = Output_Outputs______2;
    			Shoot_Power = Output_Outputs______1;
    			Shoot = Output_Outputs_Or;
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
    			int Value_0 = Input_Value + 1;
    			this.Value = Value_0;
    		}
    		public void Down()
    		{
    			//get output or state
    			Int32 Input_Value = this.Value;
    			int Value_0 = Input_Value - 1;
    			this.Value = Value_0;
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
    			FlipFlop_0 State_FlipFlop = new FlipFlop_0();
    			this.FState_Outputs_create_FlipFlop_FlipFlop_ = State_FlipFlop;
    		}
    		public bool update()
    		{
    			//get output or state
    			FlipFlop_0 FState_Outputs_create_FlipFlop_FlipFlop_Getter0 = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			Boolean _out_out = (Boolean)(FState_Outputs_create_FlipFlop_FlipFlop_Getter0.getState());
    			return _out_out;
    		}
    		public virtual void OnKeyPress(VVVV.Utils.Input.KeyPressNotification Key_Press)
    		{
    		}
    		public virtual void OnKeyDown(VVVV.Utils.Input.KeyDownNotification Key_Down)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			Keys _out;
    			VVVV.Lib.Input.KeyboardNodes.Split((VVVV.Utils.Input.KeyCodeNotification)Key_Down, out _out);
    			Int32 Input_Key_Code = this.FKey_Code_Inlets_;
    			// Only the key code set in the constructor affects this flip-flop. Other keys pass
    			// through without changing anything.
    			Boolean _out_1 = (Boolean)((int)_out == Input_Key_Code);
    			FlipFlop_0 _out_2;
    			if (_out_1)
    			{
    				OldFlipFlop.Set();
    				_out_2 = OldFlipFlop;
    			}
    			else
    			{
    				_out_2 = OldFlipFlop;
    			}
    		}
    		public virtual void OnKeyUp(VVVV.Utils.Input.KeyUpNotification Key_Up)
    		{
    			//get output or state
    			FlipFlop_0 OldFlipFlop = this.FState_Outputs_create_FlipFlop_FlipFlop_;
    			Keys _out;
    			VVVV.Lib.Input.KeyboardNodes.Split((VVVV.Utils.Input.KeyCodeNotification)Key_Up, out _out);
    			Int32 Input_Key_Code = this.FKey_Code_Inlets_;
    			Boolean _out_1 = (Boolean)((int)_out == Input_Key_Code);
    			FlipFlop_0 _out_2;
    			if (_out_1)
    			{
    				// On key up the flag is cleared, so update() reports true exactly while the
    				// key is down.
    				OldFlipFlop.Reset();
    				_out_2 = OldFlipFlop;
    			}
    			else
    			{
    				_out_2 = OldFlipFlop;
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
    			Merge_0 State_Merge = new Merge_0();
    			this.FState_Outputs_create_Merge_Merge_ = State_Merge;
    		}
    		public Boolean getState()
    		{
    			//get output or state
    			Merge_0 FState_Outputs_create_Merge_Merge_Getter0 = this.FState_Outputs_create_Merge_Merge_;
    			Boolean _out = (Boolean)(FState_Outputs_create_Merge_Merge_Getter0.update());
    			return _out;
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
    			//call node
    			Int32 _out = KeyboardSensitives.Count;
    			//assign results to outlets
    			this.FOutput_Outputs_Length_ = _out;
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
    			List<Bullet_0> ListOfBullet = new List<Bullet_0>();
    			this.Bullet = ListOfBullet;
    			this.FGravity_Inlets_ = Gravity;
    			Group4_0 State_Group4 = new Group4_0();
    			this.FState_Outputs_create_Group2_Group2_ = State_Group4;
    			Worm_0 State_Worm = new Worm_0(Position, Gravity);
    			this.FState_Outputs_create_Worm_Worm_ = State_Worm;
    			Group_0 State_Group = new Group_0();
    			this.FState_Outputs_create_Group_Group_ = State_Group;
    		}
    		public void update(InputHandler_0 Input_Handler, IEnumerable<TerrainCell_0> Cells, out Boolean Out_Of_Range, out Group_0 Geometry, out Boolean End_of_Turn)
    		{
    			Vector2 Gun_Position;
    			Vector2 Bullet_Speed;
    			//get output or state
    			Worm_0 FState_Outputs_create_Worm_Worm_Getter0 = this.FState_Outputs_create_Worm_Worm_;
    			Single _out;
    			Single _out_0;
    			Boolean _out_1;
    			Input_Handler.getWormControlData(out _out, out _out_0, out _out_1);
    			Group_0 _out_2;
    			Boolean _out_3;
    			FState_Outputs_create_Worm_Worm_Getter0.update(_out, _out_0, Cells, out Gun_Position, out _out_2, out Bullet_Speed, out _out_3);
    			Group4_0 State_Group4 = this.FState_Outputs_create_Group2_Group2_;
    			Group_0 State_Group = this.FState_Outputs_create_Group_Group_;
    			List<Bullet_0> Input_Bullet = this.Bullet;
    			Single FGravity_Inlets_Getter0 = this.FGravity_Inlets_;
    			Func<Bullet_0> Bullet_0_Create = () => {
    				// These values are captured by the closure, which is why they are assigned
    				// before the lifetime node calls this.
    				Bullet_0 @for = new Bullet_0(Gun_Position, Bullet_Speed, FGravity_Inlets_Getter0);
    				return @for;
    				};
    			Func<Bullet_0, Tuple<bool, IRenderable>> Bullet_0_Update = (Bullet_0 Bullet_0) => {
    				bool _out_out;
    				IRenderable _out_out_0;
    				// A bullet reports true when it has detonated, and the lifetime node then
    				// drops it from the list.
    				Bullet_0.update(Cells, out _out_out, out _out_out_0);
    				Tuple<bool, IRenderable> Bullet_0_Output = Tuple.Create(_out_out, _out_out_0);
    				return Bullet_0_Output;
    				};
    			List<Bullet_0> OutputBullet;
    			List<IRenderable> _out_4;
    			// A new bullet is spawned on each frame that the shot flag is set. It starts from
    			// the gun position and speed computed this frame, which is why the create lambda
    			// captures those values after the worm update.
    			LifetimeNodes_0.LicenseToKill(Input_Bullet, Bullet_0_Create, _out_1 ? 1 : 0, Bullet_0_Update, out OutputBullet, out _out_4);
    			State_Group.update(_out_4);
    			// The worm geometry is drawn beneath its bullets.
    			Group_0 Geometry_0 = (Group_0)(State_Group4.update(_out_2, State_Group, null, null));
    			this.Bullet = OutputBullet;
    			Out_Of_Range = _out_3;
    			Geometry = Geometry_0;
    			// The end of the turn is the same signal as firing, so the turn changes on the
    			// very frame the shot leaves the worm.
    			End_of_Turn = _out_1;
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
    			Integrator_0 State_Integrator = new Integrator_0(Initial_Position);
    			this.FState_Outputs_create_Integrator_Integrator_ = State_Integrator;
    			Integrator_0 State_Integrator_0 = new Integrator_0(Speed);
    			this.FState_Outputs_create_Integrator___1_Integrator___1_ = State_Integrator_0;
    			Rect_0 State_Rect = new Rect_0();
    			this.FState_Outputs_create_Rect_Rect_ = State_Rect;
    		}
    		public void update(IEnumerable<TerrainCell_0> Cells, out Boolean Has_Detonated, out IRenderable Geometry)
    		{
    			Integrator_0 State_Integrator = this.FState_Outputs_create_Integrator_Integrator_;
    			Integrator_0 State_Integrator_0 = this.FState_Outputs_create_Integrator___1_Integrator___1_;
    			Single Gravity = this.FGravity_Inlets_;
    			Single y = Gravity;
    			Vector2 Vector2_0 = new Vector2(0, y);
    			// Velocity is updated first and position second, using the new velocity:
    			// semi-implicit Euler with a step of one frame. With gravity 0.83, a bullet
    			// starting at rest has velocity y 0.83 and moves 0.83 in the first frame, then
    			// 1.66 in the next.
    			Vector2 Value_Integrator = State_Integrator_0.update(Vector2_0);
    			Vector2 Value_Integrator_0 = State_Integrator.update(Value_Integrator);
    			Vector2 Value_0 = (Vector2)(Value_Integrator_0);
    			Func<TerrainCell_0, bool> IsWithinCell = (TerrainCell_0 Source) => {
    				Vector2 _out_2;
    				Vector2 _out_3;
    				Source.getBounds(out _out_2, out _out_3);
    				Boolean _out_out_2 = (Boolean)(HelperNodes_0.isWithin(Value_0, _out_2, _out_3));
    				return _out_out_2;
    				};
    			// The bullet counts as having hit the terrain if its position falls inside the
    			// bounds of any cell.
    			Boolean _out = (Boolean)(Cells.Any(IsWithinCell));
    			IEnumerable<TerrainCell_0> _out_0_0;
    			// Only a hit lets the crater step see the cells. Otherwise the list is empty and
    			// no cell is marked.
    			if (_out)
    			{
    				_out_0_0 = Cells;
    			}
    			else
    			{
    				IEnumerable<TerrainCell_0> Else0 = Enumerable.Empty<TerrainCell_0>();
    				_out_0_0 = Else0;
    			}
    			Func<TerrainCell_0, int, bool> IsWithinCell_0 = (TerrainCell_0 Source_0, int Index) => {
    				Vector2 _out_4;
    				Vector2 _out_5;
    				Source_0.getBounds(out _out_4, out _out_5);
    				// A cell is marked hit when its first bounds point lies within radius 50 of
    				// the bullet position. The test checks that one point only, not the whole
    				// cell.
    				Boolean _out_out_3 = (Boolean)(HelperNodes_0.isWithinCircle(_out_4, Value_0, 50));
    				return _out_out_3;
    				};
    			Action<TerrainCell_0> Set = (TerrainCell_0 Source_1) => {
    				Source_1.setIsHit();
    				return;
    				};
    			((IEnumerable<TerrainCell_0>)(Enumerable.Where<TerrainCell_0>(_out_0_0, IsWithinCell_0))).ForEach<TerrainCell_0>(Set);
    			Vector2 FInitial_Position_Inlets_Getter0 = this.FInitial_Position_Inlets_;
    			Vector2 InterpolationValue = FInitial_Position_Inlets_Getter0 - Value_0;
    			Single InterpolationValue_0 = InterpolationValue.LengthFast;
    			// A bullet that has travelled more than 1876 units in a straight line from its
    			// spawn point also counts as detonated, so shots that miss are eventually removed.
    			Boolean _out_0 = (Boolean)(InterpolationValue_0 > 1876);
    			Boolean _out_1 = (Boolean)(MathNodeContainer.Or(_out_0, _out));
    			Rect_0 State_Rect = this.FState_Outputs_create_Rect_Rect_;
    			Color Color = Colors.ColorByIndex(6);
    			Rect_0 State_Rect_0 = State_Rect;
    			Vector2 Value = (Vector2)(Value_0);
    			// The bullet is drawn as a square about 3 by 3, centred or anchored by the Rect
    			// node at the current position.
    			Vector2 Size = new Vector2(2.999998f, 2.999998f);
    			Color Color_0 = Color;
    			Color OutlineColor = default(Color);
    			Boolean AntiAlias = default(Boolean);
    			State_Rect_0.update(Value, Size, Color_0, OutlineColor, AntiAlias);
    			Has_Detonated = _out_1;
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
    			Vector2 InterpolationValue = Input_Value + Offset;
    			Vector2 _out = (Vector2)(InterpolationValue);
    			this.Value = _out;
    			return _out;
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
    			Single InterpolationValue = Input_Value + Offset;
    			Single _out = (Single)(InterpolationValue);
    			this.Value = _out;
    			return _out;
    		}
    		public void reset(Single Reset_Value)
    		{
    			this.Value = Reset_Value;
    		}
    	}
}
