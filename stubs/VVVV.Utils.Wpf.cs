// Stand-in for the WPF part of the host's VVVV.Utils input library, which is not served: turns WPF
// key, text and mouse events into the key and mouse notifications (WinForms keys and buttons,
// mouse positions relative to the given element).
using System.Windows;
using System.Windows.Input;
using Keys = System.Windows.Forms.Keys;
using MouseButtons = System.Windows.Forms.MouseButtons;

namespace VVVV.Utils.Input
{
    public static class WpfNotificationExtensions
    {
        public static KeyDownNotification ToKeyDownNotification(this KeyEventArgs e)
        {
            return new KeyDownNotification((Keys)KeyInterop.VirtualKeyFromKey(e.Key));
        }

        public static KeyUpNotification ToKeyUpNotification(this KeyEventArgs e)
        {
            return new KeyUpNotification((Keys)KeyInterop.VirtualKeyFromKey(e.Key));
        }

        public static KeyPressNotification ToKeyPressNotification(this TextCompositionEventArgs e)
        {
            return new KeyPressNotification(e.Text[0]);
        }

        public static MouseDownNotification ToMouseDownNotification(this MouseButtonEventArgs e, FrameworkElement relativeTo)
        {
            return new MouseDownNotification(Position(e, relativeTo), ClientArea(relativeTo), ToMouseButtons(e.ChangedButton));
        }

        public static MouseUpNotification ToMouseUpNotification(this MouseButtonEventArgs e, FrameworkElement relativeTo)
        {
            return new MouseUpNotification(Position(e, relativeTo), ClientArea(relativeTo), ToMouseButtons(e.ChangedButton));
        }

        public static MouseMoveNotification ToMouseMoveNotification(this MouseEventArgs e, FrameworkElement relativeTo)
        {
            return new MouseMoveNotification(Position(e, relativeTo), ClientArea(relativeTo));
        }

        public static MouseWheelNotification ToMouseWheelNotification(this MouseWheelEventArgs e, FrameworkElement relativeTo)
        {
            return new MouseWheelNotification(Position(e, relativeTo), ClientArea(relativeTo), e.Delta);
        }

        static System.Drawing.Point Position(MouseEventArgs e, FrameworkElement relativeTo)
        {
            var position = e.GetPosition(relativeTo);
            return new System.Drawing.Point((int)position.X, (int)position.Y);
        }

        static System.Drawing.Size ClientArea(FrameworkElement element)
        {
            return new System.Drawing.Size((int)element.ActualWidth, (int)element.ActualHeight);
        }

        static MouseButtons ToMouseButtons(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left: return MouseButtons.Left;
                case MouseButton.Middle: return MouseButtons.Middle;
                case MouseButton.Right: return MouseButtons.Right;
                case MouseButton.XButton1: return MouseButtons.XButton1;
                default: return MouseButtons.XButton2;
            }
        }
    }
}
