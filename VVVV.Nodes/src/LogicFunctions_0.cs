/*
 * Routes Input to one of two outputs by Condition and fills the other with Default: a true
 * Condition gives True=Input and False=Default, and a false one swaps them.
 */
using OpenTK;
using OpenTK.Input;
using VVVV.Lib.Runtime;

namespace VVVV.Nodes {
    public class LogicFunctions_0 {

        public static void SwitchOutput(
        	bool Condition,
        	InputHandler_0 Input,
        	InputHandler_0 Default,
        	out InputHandler_0 True,
        	out InputHandler_0 False) {

            if (Condition) {
                True = Input;
            } else {
                True = Default;
            }

            if (Condition) {
                False = Default;
            } else {
                False = Input;
            }
        }
        
    }
    

}
