/*
 * Declares the contract for items that can be hit-tested at a point, flagged as dragged and moved.
 */
#region using


using OpenTK;
using VVVV.Utils.VColor;

#endregion

namespace VVVV.Lib.Graphics.CrossGraphics
{
    public interface IDraggable
    {
        bool IsHit(Vector2 pos);

        bool GetDragState();
        void SetDragState(bool value);
        Vector2 GetPos();
        void SetPos(Vector2 value);
    }
}
