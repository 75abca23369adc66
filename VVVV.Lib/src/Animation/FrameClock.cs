using System.Diagnostics;

namespace VVVV.Lib.Animation
{
    /// <summary>
    /// The clock of the frames: Now (in seconds since the clock started) stays the same within a
    /// frame and moves on once per frame, when the main loop calls NextFrame.
    /// </summary>
    public class FrameClock : Clock
    {
        public static readonly FrameClock GlobalFrameClock = new FrameClock();

        private readonly Stopwatch FStopwatch = Stopwatch.StartNew();

        public override float FromNow(float inSeconds)
        {
            return Now + inSeconds;
        }

        public void NextFrame()
        {
            Now = (float)FStopwatch.Elapsed.TotalSeconds;
        }
    }
}
