/*
 * Static nodes that wrap everyday C# operations so a node graph can use them: branching on a bool,
 * null tests and casts, string conversion, calling delegates with fixed numbers of inputs and
 * outputs, packing and unpacking tuples, and starting and waiting on tasks. EnsureValue is the
 * stateful part: it returns a lookup function that builds a value once per key and then reuses it.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using VVVV.Utils.VMath;
using VVVV.Core;
using System.Runtime.CompilerServices;

namespace VVVV.Lib
{
    public static class Basics
    {
        [NodeAttribute]
        public static void IfTrue(
            bool @do,
            Action f)
        {
            if (@do) f();
        }

        [NodeAttribute]
        public static void IfTrueFalse(
            bool condition,
            Action @true,
            Action @false)
        {
            if (condition)
            {
                @true();
            }
            else
            {
                @false();
            }
        }

        [NodeAttribute]
        public static bool IsAssigned<T>(T x) { return !ReferenceEquals(x, null); }

        [NodeAttribute]
        public static T Cast<T>(object input) { return (T)input; }

        [NodeAttribute]
        public static T CastAs<T>(object input) where T : class { return input as T; }

        [NodeAttribute]
        public static object Box(int i)
        {
            return i;
        }

        [NodeAttribute]
        public static void Print(object o)
        {
            Console.WriteLine(o);
        }

        /// <summary>
        /// Null gives an empty string; the inner x.ToString() binds to the instance method, not
        /// back to this extension.
        /// </summary>
        [NodeAttribute]
        public static string ToString(this object x) { return x == null ? "" : x.ToString(); }

        [NodeAttribute]
        public static string IntToString(this int x) { return Box(x).ToString(); }

        [NodeAttribute]
        public static T Identity<T>(this T x)
        {
            return x;
        }

        [NodeAttribute]
        public static Tuple<List<S1>,S2> GenericsTest<S1,S2>(S1 bar, S2 foo)
        {
            // Puts bar into a new one-element list and pairs it with foo.
            return Tuple.Create(new List<S1> { bar }, foo);
        }

        [NodeAttribute]
        public static void Apply0in0out(Action a)
        {
            a();
        }

        [NodeAttribute]
        public static void Apply1in0out<T>(T input, Action<T> a)
        {
            a(input);
        }

        [NodeAttribute]
        public static void Apply2in0out<T, U>(T input1, U input2, Action<T, U> a)
        {
            a(input1, input2);
        }

        [NodeAttribute]
        public static TReturn Apply2in1out<T, U, TReturn>(T input1, U input2, Func<T, U, TReturn> a)
        {
            return a(input1, input2);
        }

        [NodeAttribute]
        public static U Apply1in1out<T, U>(this T input, Func<T, U> f)
        {
            return f(input);
        }

        [NodeAttribute]
        public static T Apply0in1out<T>(this Func<T> f)
        {
            return f();
        }

        [NodeAttribute]
        public static Tuple<U,V> Apply1in2out<T, U, V>(T input, Func<T, Tuple<U, V>> f)
        {
            return f(input);
        }

        [NodeAttribute]
        public static Tuple<T1> Join1<T1>(
            T1 item1)
        {
            return new Tuple<T1>(item1);
        }

        [NodeAttribute]
        public static Tuple<T1, T2> Join2<T1, T2>(
            T1 item1,
            T2 item2)
        {
            return new Tuple<T1, T2>(item1, item2);
        }

        [NodeAttribute]
        public static Tuple<T1, T2, T3> Join3<T1, T2, T3>(
            T1 item1,
            T2 item2,
            T3 item3)
        {
            return new Tuple<T1, T2, T3>(item1, item2, item3);
        }

        /// <summary>
        /// Each tuple item becomes an out value; a null tuple throws NullReferenceException.
        /// </summary>
        [NodeAttribute]
        public static void Split1<T1>(
            Tuple<T1> t,
            out T1 item1)
        {
            item1 = t.Item1;
        }

        [NodeAttribute]
        public static void Split2<T1, T2>(
            this Tuple<T1, T2> t,
            out T1 item1,
            out T2 item2)
        {
            item1 = t.Item1;
            item2 = t.Item2;
        }

        [NodeAttribute]
        public static void Split3<T1, T2, T3>(
            Tuple<T1, T2, T3> t,
            out T1 item1,
            out T2 item2,
            out T3 item3)
        {
            item1 = t.Item1;
            item2 = t.Item2;
            item3 = t.Item3;
        }

        [NodeAttribute]
        public static Task StartNew<T>(
            Func<T> action)
        {
            // The Task<T> from StartNew is returned only as Task, so callers can wait on it but
            // this signature does not give them its result.
            return Task.Factory.StartNew(action);
        }

        [NodeAttribute]
        public static void WaitAll(Task taskA, Task taskB)
        {
            // Blocks until both tasks finish; if either fails, Task.WaitAll throws an
            // AggregateException holding the failures.
            Task.WaitAll(new Task[]{ taskA, taskB });
        }
    }

    public class EnsureValue<TKey,TValue>
    {
        /// <summary>
        /// One cache per instance, shared by every function that Update returns, whichever creator
        /// each one was built with.
        /// </summary>
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        [NodeAttribute(Name = "EnsureValue")]
        public Func<TKey, TValue> Update(Func<TKey, TValue> creator)
        {
            Func<TKey, TValue> f = delegate(TKey key)
            {
                TValue t;
                // creator runs only for a key not yet cached, so a key cached by an earlier
                // creator keeps its old value; a null key makes TryGetValue throw
                // ArgumentNullException.
                if (!dictionary.TryGetValue(key, out t))
                {
                    t = creator(key);
                    dictionary[key] = t;
                }
                return t;
            };
            return f;
        }
    }
}
