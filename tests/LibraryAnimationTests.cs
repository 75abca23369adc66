/*
 * Checks the animation nodes in two ways. Nodes that keep state between calls are fed fixed input
 * sequences, and their outputs are compared with hand-worked expectations. The time-based linear
 * filters run on the shared global FrameClock, which the test advances itself; each filter value
 * is compared with the fraction of a 0.3 s ramp that has elapsed on that clock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VVVV.Lib.Animation;
using Xunit;

// The animation nodes; the filters run on the global frame clock, advanced once per frame
// the way the main loop does it.
public class LibraryAnimationTests
{
    [Fact]
    public void State_nodes_remember_count_toggle_and_detect_edges()
    {
        var changed = new SimpleStateRemindor<string>();
        Assert.Equal(new[] { true, false, true, true, false },
            new[] { "a", "a", null, "b", "b" }.Select(changed.Changed));
        var last = new SimpleStateRemindor<int>();
        // GetLast returns the previous call's value, or 0 (default int) on the first call.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { 1, 2, 3 }.Select(last.GetLast));
        var hold = new SimpleStateRemindor<int>();
        // Hold takes the new value only when the flag is set and starts at 0: (1,false) gives 0,
        // (2,true) gives 2, (3,false) keeps 2, (4,true) gives 4.
        Assert.Equal(new[] { 0, 2, 2, 4 }, new[] { (1, false), (2, true), (3, false), (4, true) }.Select(p => hold.Hold(p.Item1, p.Item2)));
        var once = new SimpleStateRemindor<int>();
        Assert.Equal(new[] { 5, 5 }, new[] { 5, 6 }.Select(once.Once));

        var random = new RandomGenerator();
        // With false, Random repeats the last draw without making a new one; before any draw it
        // gives 0.
        Assert.Equal(0f, random.Random(false));
        var r1 = random.Random();
        Assert.InRange(r1, 0f, 0.99999f);
        Assert.Equal(r1, random.Random(false));
        Assert.NotEqual(r1, random.Random());
        // Separately created generators give different sequences.
        Assert.NotEqual(Enumerable.Range(0, 3).Select(_ => random.Random()), Enumerable.Range(0, 3).Select(_ => new RandomGenerator().Random()));

        var counter = new FrameCounter();
        Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(_ => counter.FrameNr()));
        var toggler = new Toggler(true);
        // Starting from true, each true input flips the state: true gives false, false keeps
        // false, and true gives true.
        Assert.Equal(new[] { false, false, true }, new[] { true, false, true }.Select(toggler.Toggle));

        var edge = new EdgeDetector();
        var edges = new List<(bool, bool)>();
        foreach (var input in new[] { true, true, false, false, true })
        {
            bool up, down;
            edge.Edge(input, out up, out down);
            edges.Add((up, down));
        }
        // Up marks a rising edge and down a falling one; the first true counts as rising.
        Assert.Equal(new[] { (true, false), (false, false), (false, true), (false, false), (true, false) }, edges);

        var linear = new Linear(2, 10, 4, 20);
        // Linear passes through (2,10) and (4,20), so t = 3 gives 15, while t = 1 and t = 5 are
        // clamped to the end values 10 and 20.
        Assert.Equal(new[] { 10f, 15f, 20f }, new[] { 1f, 3f, 5f }.Select(t => Filter.Sample(linear, t)));
    }

    [Fact]
    public void Linear_filters_move_from_start_to_goal_over_the_filter_time_on_the_frame_clock()
    {
        var clock = FrameClock.GlobalFrameClock;
        // The clock is static and shared, so it is brought up to date before any filter reads Now.
        clock.NextFrame();
        var state = new LinearFilterState();
        var b = new LinearFilterB();
        Assert.Equal(0f, state.LinearFilter(0, 0.3f));   // the first call settles at the goal
        Assert.Equal(0f, b.Update(0, 0.3f, false));
        var start = clock.Now;
        var a = new LinearFilterA(0, 1, 0.3f);
        Assert.Equal(0f, state.LinearFilter(1, 0.3f));   // a new goal starts a ramp from here
        Assert.Equal(0f, b.Update(1, 0.3f, false));

        var frames = new List<float[]>();
        // Frames run until 0.4 s have passed, beyond the 0.3 s ramp, so the last frame must show
        // every filter at 1.
        while (clock.Now - start < 0.4f)
        {
            // The sleep makes Now move on between frames; a frame 0.15 s after start expects 0.5.
            Thread.Sleep(15);
            clock.NextFrame();
            var expected = System.Math.Min((clock.Now - start) / 0.3f, 1f);
            frames.Add(new[] { expected, a.Update(), state.LinearFilter(1, 0.3f), b.Update(1, 0.3f, false) });
            Assert.Equal(clock.Now, clock.FromNow(0));   // Now holds within the frame
        }
        // At least one frame must fall mid-ramp, so the test is not satisfied by values of only 0
        // and 1.
        Assert.Contains(frames, f => f[0] > 0.2f && f[0] < 0.8f);
        Assert.All(frames, f => Assert.All(f.Skip(1), v => Assert.Equal(f[0], v, 4)));
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, frames.Last());

        Assert.Equal(5f, state.LinearFilter(5, 0.3f, true));   // a restart jumps to the goal
    }
}
