/*
 * Declares the contracts for drawable, input-handling scene parts. One interface merges rendering
 * with mouse and keyboard handling, while the others hand those roles out as separate objects. The
 * UI element variants add hit-testing at a point, and the third also exposes clicking and its
 * child elements, forming a tree.
 */
#region using

using System.Collections.Generic;
using System.Reactive.Linq;

using OpenTK;

using CrossGraphics;

using VVVV.Utils.Input;

#endregion

namespace VVVV.Lib.Graphics.CrossGraphics
{
    /// <summary>
    /// A scene element that draws itself and takes the mouse and keyboard input itself.
    /// </summary>
    public interface ISceneElement : IRenderable, IMouseSensitive, IKeyboardSensitive
    {
    }

    public interface ISceneElement2
    {
        IRenderable GetLayer();
        IMouseSensitive GetMouseHandler();
        IKeyboardSensitive GetKeyboardHandler();
    }

    public interface IUIElement
    {
        bool HitTest(Vector2 point);
        ISceneElement2 GetSceneElement(bool focused);
    }

    public interface IUIElement3
    {
        bool HitTest(Vector2 point);
        void Click();
        IRenderable GetLayer(bool focused);
        IMouseSensitive GetMouseHandler();
        IKeyboardSensitive GetKeyboardHandler();
        IEnumerable<IUIElement3> GetChildren();
    }

    /// <summary>
    /// Render gets the target graphics and the client area size, so drawing can be laid out against
    /// the available space.
    /// </summary>
    public interface IRenderable
    {
        void Render(IGraphics graphics, Vector2 clientSize);
    }
}
