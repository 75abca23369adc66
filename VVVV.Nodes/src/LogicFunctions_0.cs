using OpenTK;
using OpenTK.Input;
using VVVV.Lib.Runtime;

namespace VVVV.Nodes {
    public class LogicFunctions_0 {

        /// <summary>
        /// Input goes to True when Condition holds and to False otherwise; the other output gets
        /// Default.
        /// </summary>
        public static void SwitchOutput(
        	bool Condition,
        	InputHandler_0 Input,
        	InputHandler_0 Default,
        	out InputHandler_0 True,
        	out InputHandler_0 False) {

            InputHandler_0 True_Output, False_Output;
            True_Output = default(InputHandler_0);
            False_Output = default(InputHandler_0);

            if (Condition) {
                True_Output = Input;
            } else {
                True_Output = Default;
            }

            if (Condition) {
                False_Output = Default;
            } else {
                False_Output = Input;
            }

            True = True_Output;
            False = False_Output;
        }
        
    }
    

}
