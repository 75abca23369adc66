/*
 * Shows a WPF window whose canvas is drawn through a CrossGraphics XamlGraphics, and passes the
 * canvas's mouse events and the window's keyboard events on in two independent ways. Each Update
 * stores a layer and two input handlers, then redraws: first a background fill over the canvas's
 * current render size, then the layer. The event handlers attached in the constructor forward each
 * event, inside CatchAndLog, to whichever handler the latest Update supplied. Separately, the
 * Mouse and Keyboard properties build merged Rx streams over the same events on first read and
 * cache them, and GetInteraction hands both out.
 */
using System;
using System.Linq;
using System.Windows;
using VVVV.Core;
using VVVV.Lib.ResourceManagement;
using VVVV.Utils;
using OpenTK;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reactive;
using System.Reactive.Linq;
using VVVV.Core.Logging;
using VVVV.Utils.Input;
using CrossGraphics;

namespace VVVV.Lib.Graphics.CrossGraphics
{
    [NodeAttribute]
    public class Renderer3 : IDisposable
    {
        
        private Window window;
        private global::CrossGraphics.XamlGraphics graphics;
        private Canvas canvas;

        /// <summary>
        /// layer, mouseHandler and keyboardHandler hold whatever the latest Update passed, null
        /// included; the event handlers read the handler fields when each event arrives, so input
        /// between two Updates goes to the last supplied handler.
        /// </summary>
        private IRenderable layer;
        private IMouseSensitive mouseHandler;

        private IKeyboardSensitive keyboardHandler;

        /// <summary>
        /// Passed as the flag argument of every CatchAndLog call below; being static, it applies to
        /// every Renderer3 at once.
        /// </summary>
        private static bool DebugInputEvents = false;

        public void Dispose()
        {
            window.Close();
        }

        public Renderer3()
        {
            // The window is positioned, sized and shown during construction, so every Renderer3
            // opens a visible 512x512 window at (1200, 100) before any Update has run.
            window = new Window();
            window.Left = 1200;
            window.Top = 100;
            window.Width = 512;
            window.Height = 512;
            canvas = new Canvas();
            // The XamlGraphics draws into this canvas, and the canvas is the window's content; the
            // mouse notifications below are also built with this canvas as their argument.
            graphics = new global::CrossGraphics.XamlGraphics(canvas);
            window.Content = canvas;
            window.Show();

            // Mouse events come from the canvas, while text and key events are taken from the
            // window, which receives routed key events from whatever element inside it has focus.
            canvas.MouseDown += canvas_MouseDown;
            canvas.MouseMove += canvas_MouseMove;
            canvas.MouseUp += canvas_MouseUp;
            canvas.MouseWheel += canvas_MouseWheel;
            
            window.TextInput += canvas_TextInput;
            window.KeyDown += canvas_KeyDown;
            window.KeyUp += canvas_KeyUp;
        }

        void canvas_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Every input handler here follows one pattern: the conversion and the call run inside
            // CatchAndLog with a label naming the event, and nothing is forwarded while Update has
            // not supplied a handler.
            DebugHelpers.CatchAndLog(() =>
            {
                if (keyboardHandler != null)
                {
                    keyboardHandler.OnKeyUp(e.ToKeyUpNotification());
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on key up");
        }

        void canvas_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            DebugHelpers.CatchAndLog(() =>
            {
                if (keyboardHandler != null)
                {
                    keyboardHandler.OnKeyDown(e.ToKeyDownNotification());
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on key down");
        }

        /// <summary>
        /// TextInput carries composed text, not raw keys, and is forwarded as a key press,
        /// separately from the KeyDown and KeyUp pair.
        /// </summary>
        void canvas_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            DebugHelpers.CatchAndLog(() =>
            {
                if (keyboardHandler != null)
                {
                    keyboardHandler.OnKeyPress(e.ToKeyPressNotification());
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on key press");
        }

        void canvas_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {

            DebugHelpers.CatchAndLog(() =>
            {
                if (mouseHandler != null)
                {
                    mouseHandler.OnMouseWheel(e.ToMouseWheelNotification(canvas));
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on mouse wheel");
        }

        void canvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DebugHelpers.CatchAndLog(() =>
            {
                if (mouseHandler != null)
                {
                    mouseHandler.OnMouseUp(e.ToMouseUpNotification(canvas));
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on mouse up");
        }

        void canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            DebugHelpers.CatchAndLog(() =>
            {
                if (mouseHandler != null)
                {
                    mouseHandler.OnMouseMove(e.ToMouseMoveNotification(canvas));
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on mouse move");
        }

        void canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DebugHelpers.CatchAndLog(() =>
            {
                if (mouseHandler != null)
                {
                    mouseHandler.OnMouseDown(e.ToMouseDownNotification(canvas));
                }
            }, DebugInputEvents, "CrossGraphics Renderer - on mouse down");
        }

        /// <summary>
        /// Runs every frame because of AutoEvaluate. The redraw sits between BeginDrawing and
        /// EndDrawing, with EndDrawing in finally, so an exception from the layer's Render still
        /// closes the frame before it propagates.
        /// </summary>
        [NodeAttribute(AutoEvaluate = true)]
        public void Update(IRenderable layer, IMouseSensitive mouseHandler, IKeyboardSensitive keyboardHandler, global::CrossGraphics.Color backgroundColor = null)
        {
            this.layer = layer;
            this.mouseHandler = mouseHandler;
            this.keyboardHandler = keyboardHandler;
            
            graphics.BeginDrawing();
            try
            {
                backgroundColor = backgroundColor ?? Colors.White;
                // RenderSize is the canvas's laid-out size; before the first layout pass it is
                // zero, and the background and layer then get a 0x0 area.
                var size = new Vector2((float)canvas.RenderSize.Width, (float)canvas.RenderSize.Height);
                graphics.BeginEntity(this);
                // draw background
                graphics.SetColor(backgroundColor);
                // The background rectangle is filled before the layer renders, so the layer always
                // draws on top of it.
                graphics.FillRect(0, 0, size.X, size.Y);
                // draw custom stuff
                if (this.layer != null)
                    this.layer.Render(graphics, size);
            }
            finally
            {
                graphics.EndDrawing();
            }
        }

        /// <summary>
        /// Null until Mouse is first read; the merged stream is then built once and the same
        /// instance is returned to every later reader.
        /// </summary>
        private IObservable<MouseNotification> FMouse;
        public IObservable<MouseNotification> Mouse
        {
            get
            {
                if (FMouse == null)
                {
                    // FromEventPattern attaches to the named canvas event only when the stream is
                    // subscribed, once per subscriber; these streams do not depend on the handler
                    // fields set by Update.
                    IObservable<MouseDownNotification> mouseDownObservable =
                        Observable.FromEventPattern<MouseButtonEventArgs>(canvas, "MouseDown").Select(p =>
                            p.EventArgs.ToMouseDownNotification(canvas));

                    IObservable<MouseMoveNotification> mouseMoveObservable =
                        Observable.FromEventPattern<MouseEventArgs>(canvas, "MouseMove").Select(p =>
                            p.EventArgs.ToMouseMoveNotification(canvas));

                    IObservable<MouseUpNotification> mouseUpObservable =
                        Observable.FromEventPattern<MouseButtonEventArgs>(canvas, "MouseUp").Select(p =>
                            p.EventArgs.ToMouseUpNotification(canvas));

                    IObservable<MouseWheelNotification> mouseWheelObservable =
                        Observable.FromEventPattern<MouseWheelEventArgs>(canvas, "MouseWheel").Select(p =>
                            p.EventArgs.ToMouseWheelNotification(canvas));

                    // The explicit MouseNotification type argument upcasts the down stream so that
                    // the move, up and wheel streams, of other notification types, can be merged
                    // into it; items arrive in the order the canvas raises the events.
                    FMouse = mouseDownObservable.Merge<MouseNotification>(mouseMoveObservable)
                        .Merge(mouseUpObservable)
                        .Merge(mouseWheelObservable);
                }
                
                return FMouse;
            }
        }


        
        private IObservable<KeyNotification> FKeyboard;
        public IObservable<KeyNotification> Keyboard
        {
            get
            {
                if (FKeyboard == null)
                {
                    // Like the direct key handlers, these streams listen on the window, not on the
                    // canvas.
                    IObservable<KeyDownNotification> keyDownEvents =
                        Observable.FromEventPattern<KeyEventArgs>(window, "KeyDown").Select(p =>
                            p.EventArgs.ToKeyDownNotification());

                    IObservable<KeyUpNotification> keyUpEvents =
                        Observable.FromEventPattern<KeyEventArgs>(window, "KeyUp").Select(p =>
                            p.EventArgs.ToKeyUpNotification());

                    IObservable<KeyPressNotification> keyPressEvents =  Observable.FromEventPattern<TextCompositionEventArgs>(window, "TextInput").Select(p=>p.EventArgs.ToKeyPressNotification());
                    
                    FKeyboard = keyDownEvents.Merge<KeyNotification>(keyUpEvents)
                        .Merge(keyPressEvents);
                }

                return FKeyboard;
            }
        }

        /// <summary>
        /// Returns the same cached streams as the Mouse and Keyboard properties, building them if
        /// this is the first read.
        /// </summary>
        [NodeAttribute]
        public void GetInteraction(out IObservable<MouseNotification> mouse, out IObservable<KeyNotification> keyboard)
        {
            mouse = Mouse;
            keyboard = Keyboard;
        }
    }
}
