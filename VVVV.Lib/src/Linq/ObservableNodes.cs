/*
 * Wraps Rx's Do to route each mouse or keyboard notification by its Kind to a typed callback.
 * Notifications pass through unchanged to downstream subscribers. Null callbacks and kinds with no
 * case are skipped. Each callback gets the notification cast with as, so a notification whose type
 * does not match its Kind arrives as null.
 */
using System;
using System.Reactive.Linq;

using VVVV.Core;
using VVVV.Utils.Input;


namespace VVVV.Lib.Linq
{
	public static class ObservableNodes
	{
		[Node]
		public static IObservable<MouseNotification> DoWithMouse(
			this IObservable<MouseNotification> source,
			Action<MouseDownNotification> onMouseDown,
			Action<MouseMoveNotification> onMouseMove,
			Action<MouseUpNotification> onMouseUp,
			Action<MouseWheelNotification> onMouseWheel)
		{
			// Do runs the routing only while something subscribes to the returned sequence.
			return source.Do(n =>
				{
					switch (n.Kind)
					{
						case MouseNotificationKind.MouseDown:
							if (onMouseDown != null) onMouseDown(n as MouseDownNotification);
							break;
						case MouseNotificationKind.MouseUp:
							if (onMouseUp != null) onMouseUp(n as MouseUpNotification);
							break;
						case MouseNotificationKind.MouseMove:
							if (onMouseMove != null) onMouseMove(n as MouseMoveNotification);
							break;
						case MouseNotificationKind.MouseWheel:
							if (onMouseWheel != null) onMouseWheel(n as MouseWheelNotification);
							break;
					}
				});
		}
		
		[Node]
		public static IObservable<KeyNotification> DoWithKeyboard(
			this IObservable<KeyNotification> source,
			Action<KeyDownNotification> onKeyDown,
			Action<KeyPressNotification> onKeyPress,
			Action<KeyUpNotification> onKeyUp)
		{
			// Same routing as the mouse case, with key down, press and up.
			return source.Do(n =>
				{
					switch (n.Kind)
					{
						case KeyNotificationKind.KeyDown:
							if (onKeyDown != null) onKeyDown(n as KeyDownNotification);
							break;
						case KeyNotificationKind.KeyPress:
							if (onKeyPress != null) onKeyPress(n as KeyPressNotification);
							break;
						case KeyNotificationKind.KeyUp:
							if (onKeyUp != null) onKeyUp(n as KeyUpNotification);
							break;
					}
				});
		}
	}
}
