/*
 * Small stateful helpers for frame-by-frame evaluation, where each instance keeps values between
 * calls and so is meant to be called once per frame. SimpleStateRemindor stores one previous
 * value, which drives change detection, one-call delay, sample-and-hold and latching. Linear maps
 * a time between two clock readings to a value between two points. LinearFilterState,
 * LinearFilterA and LinearFilterB build such a curve, rebuild it from the current value when goal
 * or duration changes, and sample it at the clock's Now.
 */
using System;
using System.Linq;
using VVVV.Core;


namespace VVVV.Lib.Animation
{
    public class SimpleStateRemindor<T>
    {
        /// <summary>
        /// Changed, GetLast, Hold and Once all share this one slot, so mixing them on one instance
        /// makes them overwrite each other's remembered value.
        /// </summary>
        private T LastInput;
        private bool FirstFrame;
        public SimpleStateRemindor()
        {
            FirstFrame = true;
            LastInput = default(T);
        }
        [NodeAttribute]
        public bool Changed(T input)
        {
            // The first call reports true whatever the input; later calls compare with the
            // previous input through Object.Equals, so inputs 3, 3, 4 give true, false, true.
            var result = FirstFrame || !Equals(LastInput, input);
            FirstFrame = false;
            LastInput = input;
            return result;
        }
        [NodeAttribute]
        public T GetLast(T input)
        {
            // Returns the previous call's input, and default(T) on the first call, so the output
            // lags the input by one call.
            var result = LastInput;
            LastInput = input;
            return result;
        }
        [NodeAttribute]
        public T Hold(T input, bool sample)
        {
            // Until a call with sample set to true, this returns default(T).
            if (sample) LastInput = input;
            return LastInput;
        }
        [NodeAttribute]
        public T Once(T input)
        {
            // Latches the first input and returns it on every later call.
            if (FirstFrame) LastInput = input;
            FirstFrame = false;
            return LastInput;
        }
    }

    public class RandomGenerator
    {
        private Random FRandom;
        static Random FSeed = new Random();
        private float FCurrent;

        public RandomGenerator()
        {
            // Each instance takes its seed from one shared static generator instead of its own
            // default seed.
            FRandom = new Random(FSeed.Next());
        }
        [NodeAttribute]
        public float Random(bool enabled = true)
        {
            // NextDouble yields values in [0, 1); with enabled false the last value repeats, and 0
            // is returned before any enabled call.
            if (enabled) FCurrent = (float)FRandom.NextDouble();
            return FCurrent;
        }
    }

    public class FrameCounter
    {
        int FCount = 0;
        [NodeAttribute]
        public int FrameNr()
        {
            // Post-increment, so the first call returns 0, then 1, 2 and so on.
            return FCount++;
        }
    }

    [NodeAttribute]
    public class Toggler
    {
        bool State;

        public Toggler(bool isToggled)
        {
            State = isToggled;
        }
        [NodeAttribute]
        public bool Toggle(bool toggle)
        {
            if (toggle) State = !State;
            return State;
        }
    }

    public class EdgeDetector
    {
        bool State;
        [NodeAttribute]
        public void Edge(bool input, out bool upEdge, out bool downEdge)
        {
            // State starts false, so inputs false, true, true, false give an up edge on the second
            // call and a down edge on the fourth.
            upEdge = !State && input;
            downEdge = State && !input;
            State = input;
        }
    }

    public abstract class Clock
    {
        public abstract float FromNow(float inSeconds);

        public float Now { get; protected set; }
    }

    public class Curve<TOutRoom, TSampleRoom> : ICurve<TOutRoom, TSampleRoom>
    {
        protected TSampleRoom Ft0;
        protected TSampleRoom Ft1;
        protected TOutRoom Fp0;
        protected TOutRoom Fp1;

        public Curve(TSampleRoom t0, TOutRoom p0, TSampleRoom t1, TOutRoom p1)
        {
            Ft0 = t0;
            Fp0 = p0;
            Ft1 = t1;
            Fp1 = p1;
        }

        public virtual TOutRoom Sample(TSampleRoom samplePos)
        {
            // The base curve is constant at p0 whatever the position; Linear overrides this.
            return Fp0;
        }
    }

    public class Filter
    {
        protected ICurve<float, float> FCurve;

        protected SimpleStateRemindor<float> FFilterTime = new SimpleStateRemindor<float>();
        protected SimpleStateRemindor<float> FGoal = new SimpleStateRemindor<float>();

        [NodeAttribute]
        public static float Sample(ICurve<float, float> curve, float samplepos)
        {
            return curve.Sample(samplepos);
        }
    }

    public class Linear : Curve<float, float>
    {
        public Linear(float t0, float p0, float t1, float p1) : base(t0, p0, t1, p1)
        {
        }

        public override float Sample(float samplePos)
        {
            // With t0 0, t1 2, p0 10 and p1 20, position 1 normalises to 0.5 and gives 15,
            // position 3 clamps to 1 and gives 20, and position -1 clamps to 0 and gives 10.
            float timediff = Ft1 - Ft0;

            //calculate normed sampleposition from 0 to 1
            float sampleOffsetTime = (samplePos - Ft0) / timediff;

            //clamp
            sampleOffsetTime = System.Math.Min(System.Math.Max(sampleOffsetTime, 0), 1);

            float result = Fp0 + sampleOffsetTime * (Fp1 - Fp0);

            return result;
        }
    }

    public class LinearFilterState : Filter
    {
        [NodeAttribute]
        private static ICurve<float, float> LinearFilterCreate(Clock clock, float startingpos=0, float goal = 1, float filterTime = 1)
        {
            float t0 = clock.Now;
            float t1 = clock.FromNow(filterTime);
            float p0 = startingpos;
            float p1 = goal;

            return new Linear(t0, p0, t1, p1);
        }
        
        public float LinearFilter(Clock clock,float goal = 0, float filterTime = 1, bool restart = false)
        {
            float now = clock.Now;

            // On a restart or the first call the output jumps straight to goal; otherwise it
            // continues from where the current curve is now.
            float startingPos = restart || FCurve == null? goal: Sample(FCurve, now);

            filterTime = System.Math.Max(filterTime, 0.000000001f);

            // Non-short-circuit | runs both Changed calls every time, keeping their remembered
            // goal and time current; with || a restart would skip them, and the next call would
            // see a change and rebuild again.
            if (restart | FGoal.Changed(goal) | FFilterTime.Changed(filterTime))
            {
                FCurve = LinearFilterCreate(clock, startingPos, goal, filterTime);
            }
            // Returns the value sampled before any rebuild, so a new curve first shows on the next
            // call.
            return startingPos;
        }

        [NodeAttribute]
        public float LinearFilter(float goal = 0, float filterTime = 1, bool restart = false)
        {
            return LinearFilter(FrameClock.GlobalFrameClock, goal, filterTime, restart);
        }
    }


    [NodeAttribute]
    public class LinearFilterA
    {
        private Linear curve;

        [NodeAttribute]
        public LinearFilterA(float start, float goal, float filtertime)
        {
            curve = new Linear(
                                FrameClock.GlobalFrameClock.Now,
                                start,
                                FrameClock.GlobalFrameClock.FromNow(filtertime),
                                goal);
        }

        [NodeAttribute]
        public float Update()
        {
            return curve.Sample(FrameClock.GlobalFrameClock.Now);
        }
    }

    [NodeAttribute]
    public class LinearFilterB
    {
        private LinearFilterA filter;

        protected SimpleStateRemindor<float> FFilterTime = new SimpleStateRemindor<float>();
        protected SimpleStateRemindor<float> FGoal = new SimpleStateRemindor<float>();

        public float Update(float goal, float filtertime, bool restart)
        {
            float curValue = filter != null?
                            filter.Update()
                            : goal;

            // Unlike LinearFilterState, a restart here does not jump to goal: the new filter
            // starts from the current value. As above, | keeps both remindors updated on every
            // call.
            if (FGoal.Changed(goal) | FFilterTime.Changed(filtertime) | filter ==null | restart)
            {
                filter = new LinearFilterA(curValue, goal, filtertime);
            }

            return curValue;
        }
    }
}
