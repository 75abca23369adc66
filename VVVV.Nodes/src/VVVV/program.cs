/*
 * Gives WinFormsMainLoop a factory for the Root_0 node and a callback that calls its update.
 */
using VVVV.Lib.Runtime;
using VVVV.Nodes;

namespace VVVV {
    class Program {

        public static void Main() {
            WinFormsMainLoop.Run(() => new Root_0(), node => node.update());
        }

       
    }
}
