using System;
using System.Collections.Generic;
using System.Linq;
using VVVV.Core;
using VVVV.Utils.VMath;

namespace VVVV.Lib.Math
{
    public static class MathNodeContainer
    {
        #region Primitives
        #region Int32
        /// <summary>
        /// Computes the modulus remainder of integer a divided by integer b
        /// </summary>
        /// <param name="a">integer a</param>
        /// <param name="b">integer b</param>
        /// <returns>The modulus remainder</returns>
        [Node]
        public static int Mod(int a, int b)
        {
            // The C# remainder keeps the sign of a: Mod(-7, 3) = -1. A b of 0 throws
            // DivideByZeroException.
            return a % b;
        }

        /// <summary>
        /// Computes the integer z-modulus of integer a and b
        /// </summary>
        /// <param name="a">Integer a</param>
        /// <param name="b">Integer b</param>
        /// <returns>The z-modulus of a and b</returns>
        /// <remarks>
        /// Uses VMath.Zmod for computation.
        /// </remarks>
        [Node]
        public static int ZMod(int a, int b)
        {
            return VMath.Zmod(a, b);
        }

        /// <summary>
        /// Converts an integer to a real
        /// </summary>
        /// <param name="input">Integer input</param>
        /// <returns>A real representation of this integer</returns>
        [Node]
        public static float ToReal(this int input)
        {
            return input;
        }
        #endregion

        #region Single Precision Floating Point (Single)
        /// <summary>
        /// Round this number using busines logic to the nearest integer
        /// </summary>
        /// <param name="real">Input Number</param>
        /// <returns>The rounded value</returns>
        /// <remarks>
        /// Busines logic does not round 4.5 to 4, instead it rounds away
        /// from zero, so 4.5 becomes 5.0 while -4.5 becomes -5.0
        /// </remarks>
        public static int Round(this float real)
        {
            // Midpoints round away from zero: 2.5 gives 3 and -2.5 gives -3.
            return (int)System.Math.Round(real, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Split number to whole and fractional parts
        /// </summary>
        /// <param name="input"></param>
        /// <param name="wholePart"></param>
        /// <param name="fractionalPart"></param>
        public static void Frac(this float input, out int wholePart, out float fractionalPart)
        {
            // Truncates toward zero, so negatives get a negative fraction: -2.75 gives -2 and
            // -0.75.
            wholePart = (int)input;
            fractionalPart = input - wholePart;
        }

        /// <summary>
        /// Round this number using banker's logic to the nearest integer
        /// </summary>
        /// <param name="real">Input Number</param>
        /// <returns>The rounded value</returns>
        /// <remarks>
        /// Banker's logic rounds 4.5 to 4 (and -4.5 to -4)!
        /// In general this means that the result is rounded to the nearest even number.
        /// </remarks>
        public static int RoundEven(this float real)
        {
            // Midpoints go to the even neighbour: 4.5 gives 4 and 5.5 gives 6.
            return (int)System.Math.Round(real, MidpointRounding.ToEven);
        }
        #endregion
        #endregion

        #region Overloads
        /// <summary>
        /// add 1
        /// </summary>
        /// <param name="a">integer a</param>
        /// <returns>a+1</returns>
        [Node]
        public static int Inc(int a)
        {
            // In an unchecked context int.MaxValue wraps to int.MinValue.
            return a + 1;
        }

        /// <summary>
        /// decrement 1
        /// </summary>
        /// <param name="a">integer a</param>
        /// <returns>a-1</returns>
        [Node]
        public static int Dec(int a)
        {
            return a - 1;
        }
        #endregion

        #region Overloads with different Types

        /// <summary>
        /// Compares and Equals Method for all Types with public Eq-Methods -> usable in MacroNodes !!
        /// </summary>
        /// <param name="a">Data Type to compare</param>
        /// <param name="b">Data Type to compare</param>
        /// <returns>true in case of equality, else false </returns>
        [Node]
        public static bool Eq(int a, int b)
        {
            return a == b;
        }
        #endregion

        #region logical operations

        /// <summary>
        /// logical OR
        /// </summary>
        /// <param name="a">bool a</param>
        /// <param name="b">bool v</param>
        /// <returns>a OR b</returns>
        [Node]
        public static bool Or(bool a, bool b)
        {
            return a || b;
        }

        /// <summary>
        /// logical AND
        /// </summary>
        /// <param name="a">bool a</param>
        /// <param name="b">bool v</param>
        /// <returns>a AND b</returns>
        [Node]
        public static bool And(bool a, bool b)
        {
            return a && b;
        }


        /// <summary>
        /// logical NOT
        /// </summary>
        /// <param name="x">bool x</param>
        /// <returns>NOT x</returns>
        [Node]
        public static bool Not(this bool x)
        {
            return !x;
        }
        #endregion

        #region FoldL

        /// <summary>
        /// FoldL from Haskell, spreads up a function left-associative while aggregating the return values of the function with the spread objects.
        /// </summary>
        /// <typeparam name="T">CLR Type</typeparam>
        /// <param name="func">Function to spread</param>
        /// <param name="xs">Spread of objects to process</param>
        /// <returns>default(T) on an exception</returns>
        [Node]
        public static T FoldL<T>(IEnumerable<T> xs, Func<T, T, T> func)
        {
            try
            {
                // Without a seed, an empty sequence throws InvalidOperationException. That is
                // caught, as are null arguments and exceptions from func, and default(T) is
                // returned. Example with subtraction: [1, 2, 3] gives (1 - 2) - 3 = -4.
                return xs.Aggregate(func);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        #endregion

        #region Range
        /// <summary>
        /// Range Method
        /// </summary>
        /// <param name="start">Start of spread</param>
        /// <param name="count">Amount of elements</param>
        /// <returns>A spread of integer elements</returns>
        [Node]
        public static IEnumerable<int> Range(int start, int count)
        {
            // Arguments are checked at once: a negative count or start + count - 1 above
            // int.MaxValue throws ArgumentOutOfRangeException.
            return Enumerable.Range(start, count);
        }
        #endregion

        #region Vector splitting

        public static void SplitVector2(OpenTK.Vector2 v, out float x, out float y)
        {
            x = v.X;
            y = v.Y;
        }

        public static void SplitVector3(OpenTK.Vector3 v, out float x, out float y, out float z)
        {
            x = v.X;
            y = v.Y;
            z = v.Z;
        }

        public static void SplitVector4(OpenTK.Vector4 v, out float x, out float y, out float z, out float w)
        {
            x = v.X;
            y = v.Y;
            z = v.Z;
            w = v.W;
        }
        #endregion

        #region Trigonometry
        public static float Sin(float x)
        {
            return (float)System.Math.Sin(x);
        }
        public static float Cos(float x)
        {
            return (float)System.Math.Cos(x);
        }
        public static float Atan(float y, float x)
        {
            return (float)System.Math.Atan2(y, x);
        }
        [Node]
        public static float PI()
        {
             return (float)System.Math.PI;
        }

        [Node]
        public static float TwoPI()
        {
            return (float)(2*System.Math.PI);
        }

        [Node]
        public static float CycToRad(float cycles)
        {
            // One cycle is a full turn: 0.25 gives pi/2.
            return (float)(2 * System.Math.PI * cycles);        
        }

        [Node]
        public static float RadToCyc(float radian)
        {
            // Inverse of CycToRad: pi gives 0.5.
            return (float)(1 / (2*System.Math.PI) * radian);
        }
        #endregion


        # region IntersectLineRect
        [Node]
        public static bool LineIntersectsRect(OpenTK.Vector2 p1, OpenTK.Vector2 p2, OpenTK.Vector2 p, OpenTK.Vector2 s)
        {
            // s holds width and height. RectangleF.Contains counts the left and top edges but not
            // the right and bottom ones. The inside test catches segments that cross no edge.
            System.Drawing.RectangleF r = new System.Drawing.RectangleF(p.X, p.Y, s.X, s.Y);

            // test left side of rect against p1p2?
            return LineIntersectsLine(p1, p2, new OpenTK.Vector2(p.X, p.Y), new OpenTK.Vector2(p.X, p.Y + s.Y))
                   // test bottom of rect against p1p2?
                   || LineIntersectsLine(p1, p2, new OpenTK.Vector2(p.X, p.Y + s.Y), new OpenTK.Vector2(p.X + s.X, p.Y + s.Y))
                   // test right of rect against p1p2?
                   || LineIntersectsLine(p1, p2, new OpenTK.Vector2(p.X + s.X, p.Y + s.Y), new OpenTK.Vector2(p.X + s.X, p.Y))
                   // test top of rect against p1p2?
                   || LineIntersectsLine(p1, p2, new OpenTK.Vector2(p.X + s.X, p.Y), new OpenTK.Vector2(p.X, p.Y))
                   // test insideness
                   || (r.Contains(new System.Drawing.PointF(p1.X, p1.Y)) && r.Contains(new System.Drawing.PointF(p2.X, p2.Y)));
        }

        private static bool LineIntersectsLine(OpenTK.Vector2 l1p1, OpenTK.Vector2 l1p2, OpenTK.Vector2 l2p1, OpenTK.Vector2 l2p2)
        {
            // Parametric test: r is the position along the first segment and s along the second.
            // Both lying in 0..1, ends included, means the segments cross.
            var q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            var d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            // A zero denominator means parallel or collinear lines. Overlapping collinear segments
            // therefore report no intersection.
            if (d == 0.0f)
            {
                return false;
            }

            var r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            var s = q / d;

            if (r < 0.0f || r > 1.0f || s < 0.0f || s > 1.0f)
            {
                return false;
            }

            return true;
        }
        #endregion


        #region In Between

        /// <summary>
        ///  Map Number from one range onto another with different in and out ranges.
        /// </summary>
        /// <param name="Input">Number</param>
        /// <param name="InMin">Minimum in Range</param>
        /// <param name="InMax">Maximum in Range</param>
        /// <param name="OutMin">Minimum out Range</param>
        /// <param name="OutMax">Maximum out Range</param>
        /// <param name="mode">TMap Mode</param>
        /// <returns>Mapped Number from input to output ranges.</returns>
        [Node]
        public static float Map(float Input, float InMin = 0, float InMax = 1, float OutMin = 0, float OutMax = 1, TMapMode mode = TMapMode.Mirror)
        {
            // Example: Map(5, 0, 10, 100, 200, Clamp) gives ratio 0.5, then 150.
            float r = Ratio(Input, InMin, InMax, mode);
            return Lerp(OutMin, OutMax, r);
        }

        /// <summary>
        /// Calulates Input's ratio between start and end.
        /// </summary>
        /// <param name="Input">Number</param>
        /// <param name="start">Start</param>
        /// <param name="end">End</param>
        /// <param name="mode">Mapping Mode</param>
        /// <returns>Ratio of Number between start and end</returns>
        [Node]
        public static float Ratio(float Input, float start, float end, TMapMode mode)
        {

            // A zero-width input range returns 0 instead of dividing by zero, so Map yields
            // OutMin.
            if (end.CompareTo(start) == 0)
            {
                return 0.0f;
            }

            float d = end - start;
            // For a mode outside the three cases below, the ratio is returned unclamped.
            float r = (Input - start) / d;

            switch (mode)
            {
                case TMapMode.Clamp:
                    if (r < 0.0f) r = 0.0f;
                    if (r > 1.0f) r = 1.0f;
                    break;

                case TMapMode.Wrap:
                    // Keeps only the fractional part, also for negatives: 1.25 gives 0.25 and
                    // -0.25 gives 0.75.
                    int I = (int)System.Math.Floor(r);
                    r = r - I;
                    break;

                case TMapMode.Mirror:
                    int I1 = (int)System.Math.Floor(r);
                    // Rounds the floor down to an even number so r lands in 0..2, then folds back.
                    // 1.25 gives 0.75. For -0.25 the floor is -1, I1 becomes -2, r becomes 1.75
                    // and folds to 0.25.
                    I1 = I1 - (I1 & 1);
                    r = r - I1;
                    if (r > 1.0f)
                    {
                        r = 2.0f - r;
                    }
                    break;
            }

            return r;
        }

        /// <summary>
        /// Linear Interpoliere zwischen A und B
        /// </summary>
        /// <param name="a">Von</param>
        /// <param name="b">Zu</param>
        /// <param name="x">Faktor</param>
        /// <returns></returns>
        [Node]
        public static float Lerp(float a, float b, float x)
        {
            // x outside 0..1 extrapolates: Lerp(10, 20, 1.5) = 25.
            return a + x * (b - a);
        }
        #endregion
    }
}
