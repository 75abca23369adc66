/*
 * Keeps one visible form whose position and child controls follow each call to Window. The
 * incoming controls are reversed, then compared with the current children by count and by
 * reference in order; only when they differ are all children swapped. Dispose detaches the
 * children before base disposal, so controls passed in are not disposed with the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using VVVV.Core;
using VVVV.Lang;
using VVVV.Lang.View;

namespace VVVV.Lib.Windows
{
    public class WindowState : HDEForm
    {
        static readonly IEnumerable<Control> NoControls = new Control[]{};
        static Func<Control, Control, bd<Control,Control>> pairUp = (n, o) => new bd<Control,Control>(n ,o);

        public WindowState() {base.SuspendLayout();

            base.ClientSize      = new System.Drawing.Size(256,256);
            base.StartPosition   = FormStartPosition.Manual;
            this.Text            = "Window";

            base.ResumeLayout(false); base.Visible = true;
        }

        protected override void Dispose(bool disposing) {
            foreach(var c in this.Controls.Cast<Control>().ToArray()) this.Controls.Remove(c);
              base.Dispose(disposing);
        } 

        [NodeAttribute]
        public void Window(int x, int y, IEnumerable<Control> controls)
        {
            this.Location = new Point(x,y);

            // Null input counts as no controls, so a window that had children is cleared.
            var newControls = controls != null ? controls.Reverse() : NoControls;
            var oldControls = (from oldC in this.Controls.Cast<Control>() select oldC);

            bool changed = newControls.Count() != this.Controls.Count;

            if (changed==false) foreach(var aB in newControls.Zip(oldControls, pairUp) ) 
                 { if (aB.n!=aB.o) { changed=true; break; }
                 }


            if (changed==true)
            {
                base.SuspendLayout();
                // ToArray snapshots the deferred query, so removal does not change the collection
                // being enumerated.
                foreach(var oldC in oldControls.ToArray()) this.Controls.Remove(oldC);
                this.Controls.AddRange(newControls.ToArray());
                base.ResumeLayout();
            }
        }
    }

}
