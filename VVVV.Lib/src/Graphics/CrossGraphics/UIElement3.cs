/*
 * Helpers for UI element trees: a lazy pre-order walk and a do-nothing IDraggable.
 */
using VVVV.Core;
using System.Collections.Generic;
using System.Linq;

namespace VVVV.Lib.Graphics.CrossGraphics
{
    public class UIElement3Flatten
	{
        [NodeAttribute]
		public static IEnumerable<IUIElement3> Flatten(IUIElement3 element)
        {
            // Parent first, then each child's whole subtree, so A with children B (holding C) and
            // D yields A, B, C, D; null children are skipped.
            yield return element;

            var children = element.GetChildren();
            if (children != null)
            {
                foreach (var x in children.SelectMany(e => Flatten(e)))
                    yield return x;
            }
        }
	}

    public class DefaultDraggable : IDraggable
    {
        private static global::OpenTK.Vector2 Pos;
        /// <summary>
        /// A shared instance that never reports a hit or a drag and ignores SetPos.
        /// </summary>
        public readonly static IDraggable Default = new DefaultDraggable();
        public bool IsHit(global::OpenTK.Vector2 pos)
        {
            return false;
        }
        public bool GetDragState()
        {
            return false;
        }
        public void SetDragState(bool value)
        {

        }
        public global::OpenTK.Vector2 GetPos()
        {
            return Pos;
        }
        public void SetPos(global::OpenTK.Vector2 value)
        {

        }
    }
}
