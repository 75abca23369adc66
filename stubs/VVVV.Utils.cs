// Stand-in for the host's VVVV.Utils assembly, which is not served: the maths and colour helpers
// and the input notifications that this project uses, and nothing more.
using System;
using System.Drawing;
using System.Windows.Forms;


namespace VVVV.Utils.VMath
{
    public static class VMath
    {
        /// <summary>Modulo whose result always lies in 0 .. b-1 (for b > 0), also for negative a.</summary>
        public static int Zmod(int a, int b)
        {
            var r = a % b;
            return r < 0 ? r + b : r;
        }
    }
}

namespace VVVV.Utils.VColor
{
    public static class VColor
    {
        /// <summary>HSL to RGB, every component in 0..1; the hue wraps around.</summary>
        public static void HSLtoRGB(double h, double s, double l, out double r, out double g, out double b)
        {
            h = h - Math.Floor(h);
            var q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            var p = 2 * l - q;
            r = HueToChannel(p, q, h + 1.0 / 3);
            g = HueToChannel(p, q, h);
            b = HueToChannel(p, q, h - 1.0 / 3);
        }

        static double HueToChannel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 0.5) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}

namespace VVVV.Utils.Input
{
    public enum KeyNotificationKind { KeyDown, KeyPress, KeyUp }

    public abstract class KeyNotification
    {
        public readonly KeyNotificationKind Kind;
        protected KeyNotification(KeyNotificationKind kind) { Kind = kind; }
    }

    public abstract class KeyCodeNotification : KeyNotification
    {
        public readonly Keys KeyCode;
        protected KeyCodeNotification(KeyNotificationKind kind, Keys keyCode) : base(kind) { KeyCode = keyCode; }
    }

    public class KeyDownNotification : KeyCodeNotification
    {
        public KeyDownNotification(Keys keyCode) : base(KeyNotificationKind.KeyDown, keyCode) { }
    }

    public class KeyUpNotification : KeyCodeNotification
    {
        public KeyUpNotification(Keys keyCode) : base(KeyNotificationKind.KeyUp, keyCode) { }
    }

    public class KeyPressNotification : KeyNotification
    {
        public readonly char KeyChar;
        public KeyPressNotification(char keyChar) : base(KeyNotificationKind.KeyPress) { KeyChar = keyChar; }
    }

    public enum MouseNotificationKind { MouseDown, MouseUp, MouseMove, MouseWheel }

    public abstract class MouseNotification
    {
        public readonly MouseNotificationKind Kind;
        public readonly Point Position;
        public readonly Size ClientArea;
        protected MouseNotification(MouseNotificationKind kind, Point position, Size clientArea)
        {
            Kind = kind;
            Position = position;
            ClientArea = clientArea;
        }
    }

    public abstract class MouseButtonNotification : MouseNotification
    {
        public readonly MouseButtons Buttons;
        protected MouseButtonNotification(MouseNotificationKind kind, Point position, Size clientArea, MouseButtons buttons)
            : base(kind, position, clientArea)
        {
            Buttons = buttons;
        }
    }

    public class MouseDownNotification : MouseButtonNotification
    {
        public MouseDownNotification(Point position, Size clientArea, MouseButtons buttons)
            : base(MouseNotificationKind.MouseDown, position, clientArea, buttons) { }
    }

    public class MouseUpNotification : MouseButtonNotification
    {
        public MouseUpNotification(Point position, Size clientArea, MouseButtons buttons)
            : base(MouseNotificationKind.MouseUp, position, clientArea, buttons) { }
    }

    public class MouseMoveNotification : MouseNotification
    {
        public MouseMoveNotification(Point position, Size clientArea)
            : base(MouseNotificationKind.MouseMove, position, clientArea) { }
    }

    public class MouseWheelNotification : MouseNotification
    {
        public readonly int WheelDelta;
        public MouseWheelNotification(Point position, Size clientArea, int wheelDelta)
            : base(MouseNotificationKind.MouseWheel, position, clientArea)
        {
            WheelDelta = wheelDelta;
        }
    }

    public static class MouseButtonsExtensions
    {
        public static bool IsLeft(this MouseButtons buttons) { return (buttons & MouseButtons.Left) != 0; }
        public static bool IsMiddle(this MouseButtons buttons) { return (buttons & MouseButtons.Middle) != 0; }
        public static bool IsRight(this MouseButtons buttons) { return (buttons & MouseButtons.Right) != 0; }
    }
}
