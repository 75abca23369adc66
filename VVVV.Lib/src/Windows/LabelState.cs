/*
 * Keeps one Windows Forms label for the object's lifetime; each Label call moves it, sets its text
 * and returns that same instance rather than a new control.
 */
using System.Drawing;
using System.Windows.Forms;

using VVVV.Core;
using VVVV.Lang;
using VVVV.Lang.View;

namespace VVVV.Lib.Windows
{
    public class LabelState 
    {
        System.Windows.Forms.Label FLabel;

        public LabelState() {
            FLabel = new System.Windows.Forms.Label();
        }

        [NodeAttribute]
        public System.Windows.Forms.Label Label(int x, int y, string text = "a label")
        {
            FLabel.Location = new Point(x,y);
            FLabel.Text     = text;

            return FLabel;
        }
    }
}
