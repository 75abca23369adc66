/*
 * Test nodes for how the language handles overloads, delegate-typed inputs and generic state
 * passed through interface-constrained extension methods; the overload and higher-order nodes have
 * empty bodies.
 */
using System;
using VVVV.Core;
using System.Reactive;
using System.Reactive.Linq;

namespace VVVV.Lib.LangTests
{
    public static class LangTestsNullType
    {
        #region overloading
        [NodeAttribute]
        public static void Overload(float x) { }
        
        [NodeAttribute]
        public static void Overload(int x) { }

        [NodeAttribute]
        public static void Overload() { }
        #endregion

        #region Higher Order
        [NodeAttribute]
        public static void HigherOrder(Func<int, bool> f)
        {

        }
        #endregion

        #region Self Contained Types

        public static void FooNode<State>(this State state, out int Out1) where State : IFooNode
        {
            Out1 = state.X - 1;
        }
        public static void BarNode<State>(this State state, int In1) where State : IBarNode
        {
            state.X = state.X + In1;
        }

        /// <summary>
        /// Trace with X = 10: FooNode gives 9, BarNode raises X to 14, and FooNode gives 13, so x
        /// ends as 13. For a class such as ConcreteState the added 4 stays on the object, but a
        /// struct would be copied into each call and the caller's X would not change.
        /// </summary>
        public static void UserNode<State>(this State state, out int x) where State : IFooNode, IBarNode
        {
            x = 0;
            state.FooNode(out x);
            state.BarNode(4);
            state.FooNode(out x);
        }

        public static void UserNode2(this ConcreteState state, out int x)
        {
            x = 0;
            state.FooNode(out x);
            state.BarNode(4);
            state.FooNode(out x);
        }
        #endregion
    }

    public class ConcreteState : IFooNode, IBarNode
    {
        public int X { get; set; }
    }
}
