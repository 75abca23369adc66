/*
 * Declares the input callback contracts: one receives mouse down, move, up and wheel
 * notifications, the other key down, up and press notifications.
 */
#region using

using System.Reactive.Linq;

using OpenTK;
using VVVV.Utils.Input;

#endregion

namespace VVVV.Lib.Graphics.CrossGraphics
{
    public interface IMouseSensitive
    {
        void OnMouseDown(MouseDownNotification mouseDown);
        void OnMouseMove(MouseMoveNotification mouseMove);
        void OnMouseUp(MouseUpNotification mouseUp);
        void OnMouseWheel(MouseWheelNotification mouseWheel);
    }
    
    public interface IKeyboardSensitive
    {
        void OnKeyDown(KeyDownNotification keyDown);
        void OnKeyUp(KeyUpNotification keyUp);
        void OnKeyPress(KeyPressNotification keyPress);
    }
}
