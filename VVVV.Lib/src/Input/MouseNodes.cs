/*
 * Nodes that take mouse notifications apart into vectors, button flags and wheel delta, plus a
 * filter for streams of notifications. Each Split overload starts from the base overload, which
 * turns the integer position and client size into float vectors, and then adds what its own
 * notification type carries.
 */
using System;
using System.Drawing;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Forms;
using OpenTK;
using VVVV.Core;
using VVVV.Utils.Input;
using VVVV.Core.Interfaces;

namespace VVVV.Lib.Input
{
    public static class MouseNodes
    {
        [NodeAttribute]
        public static void Split(
            this MouseNotification notification,
            out Vector2 position,
            out Vector2 clientArea)
        {
            position = notification.Position.ToVector2();
            clientArea = notification.ClientArea.ToVector2();
        }

        /// <summary>
        /// Reuses the position split, then reads each of the three button flags from Buttons
        /// separately.
        /// </summary>
        [NodeAttribute]
        public static void Split(
            this MouseButtonNotification notification,
            out Vector2 position,
            out Vector2 clientArea,
            out bool isLeft,
            out bool isMiddle,
            out bool isRight
        )
        {
            // With two out arguments only the MouseNotification overload matches, so this call
            // does not recurse.
            notification.Split(out position, out clientArea);
            isLeft = notification.Buttons.IsLeft();
            isMiddle = notification.Buttons.IsMiddle();
            isRight = notification.Buttons.IsRight();
        }

        [NodeAttribute]
        public static void Split(
            this MouseDownNotification notification,
            out Vector2 position,
            out Vector2 clientArea,
            out bool isLeft,
            out bool isMiddle,
            out bool isRight
        )
        {
            notification.Split(out position, out clientArea);
            isLeft = notification.Buttons.IsLeft();
            isMiddle = notification.Buttons.IsMiddle();
            isRight = notification.Buttons.IsRight();
        }

        [NodeAttribute]
        public static void Split(
            this MouseUpNotification notification,
            out Vector2 position,
            out Vector2 clientArea,
            out bool isLeft,
            out bool isMiddle,
            out bool isRight
        )
        {
            notification.Split(out position, out clientArea);
            isLeft = notification.Buttons.IsLeft();
            isMiddle = notification.Buttons.IsMiddle();
            isRight = notification.Buttons.IsRight();
        }

        [NodeAttribute]
        public static void Split(
            this MouseWheelNotification notification,
            out Vector2 position,
            out Vector2 clientArea,
            out int wheelDelta
        )
        {
            notification.Split(out position, out clientArea);
            wheelDelta = notification.WheelDelta;
        }

        [NodeAttribute]
        public static IObservable<MouseButtonNotification> OfMouseButtons(
            this IObservable<MouseNotification> source
        )
        {
            // OfType passes on only MouseButtonNotification instances, cast to that type, and
            // drops all others; it subscribes to source only once the result is subscribed.
            return source.OfType<MouseButtonNotification>();
        }

        private static Vector2 ToVector2(this Point point)
        {
            // Integer pixel values become float components, so (3, 4) gives Vector2(3, 4).
            return new Vector2(point.X, point.Y);
        }

        private static Vector2 ToVector2(this Size size)
        {
            return new Vector2(size.Width, size.Height);
        }
    }
}
