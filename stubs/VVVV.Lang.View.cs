// Stand-in for the host's VVVV.Lang.View assembly, which is not served: the window base class and
// the pair that the library's WinForms nodes use, and nothing more.
using System.Windows.Forms;

namespace VVVV.Lang.View
{
    /// <summary>The host's window base: a plain form.</summary>
    public class HDEForm : Form
    {
    }

    /// <summary>A pair of a new and an old value.</summary>
    public class bd<A, B>
    {
        public readonly A n;
        public readonly B o;

        public bd(A n, B o)
        {
            this.n = n;
            this.o = o;
        }
    }
}
