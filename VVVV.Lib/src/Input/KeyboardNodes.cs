/*
 * Split nodes that expose a key notification's key code and a key-press notification's typed
 * character as out values.
 */
using System.Windows.Forms;
using VVVV.Core;
using VVVV.Core.Interfaces;
using VVVV.Utils.Input;

namespace VVVV.Lib.Input
{
    public static class KeyboardNodes
    {
        [NodeAttribute]
        public static void Split(this KeyCodeNotification notification, out Keys key)
        {
            key = notification.KeyCode;
        }

        [NodeAttribute]
        public static void Split(this KeyPressNotification notification, out char key)
        {
            key = notification.KeyChar;
        }
    }
}
