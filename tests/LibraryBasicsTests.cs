/*
 * Exercises the library's static nodes by calling them directly with small fixed inputs and
 * asserting exact results, so each assertion also works as an example of what a node does. The
 * four facts share no state. Only the nested Item class is reused, which lets the resize checks
 * see which elements were disposed and which were kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using OpenTK;
using VVVV.Lib;
using VVVV.Lib.Math;
using Xunit;
using CgColors = VVVV.Lib.Graphics.CrossGraphics.Colors;

// The library's plain static nodes (basics, collections, maths, colours).
public class LibraryBasicsTests
{
    /// <summary>
    /// Records whether Dispose ran, so the resize checks can tell dropped elements from kept ones.
    /// </summary>
    class Item : IDisposable
    {
        public bool Disposed;
        public void Dispose() { Disposed = true; }
    }

    [Fact]
    public void Basics_branch_cast_apply_join_split_tasks_and_EnsureValue()
    {
        var log = new List<string>();
        // Only the taken branch runs: the false IfTrue adds nothing and each IfTrueFalse call adds
        // one entry, giving if, t, f.
        Basics.IfTrue(false, () => log.Add("no"));
        Basics.IfTrue(true, () => log.Add("if"));
        Basics.IfTrueFalse(true, () => log.Add("t"), () => log.Add("f"));
        Basics.IfTrueFalse(false, () => log.Add("t"), () => log.Add("f"));
        Assert.Equal(new[] { "if", "t", "f" }, log);

        Assert.Equal(3, Basics.Cast<int>(Basics.Box(3)));
        // Cast throws on a mismatched type, whereas CastAs below returns null for the same
        // mismatch.
        Assert.Throws<InvalidCastException>(() => Basics.Cast<string>(3));
        Assert.Equal("s", Basics.CastAs<string>("s"));
        Assert.Null(Basics.CastAs<string>(3));

        int seen = 0;
        Basics.Apply0in0out(() => seen++);
        Basics.Apply1in0out(5, x => seen += x);
        Basics.Apply2in0out(1, 2, (a, b) => seen += a * b);
        // Running total: 1 from the increment, plus 5, plus 1 * 2, gives 8.
        Assert.Equal(8, seen);
        Assert.Equal(7, Basics.Apply2in1out(3, 4, (a, b) => a + b));
        Assert.Equal("4", 4.Apply1in1out(x => x.ToString()));
        Assert.Equal(9, Basics.Apply0in1out(() => 9));
        Assert.Equal(Tuple.Create(2, "2"), Basics.Apply1in2out(2, x => Tuple.Create(x, x.ToString())));

        int i1; string s2; bool b3;
        // Each Join packs its arguments and the matching Split hands them back unchanged through
        // out parameters.
        Basics.Split1(Basics.Join1(1), out i1);
        Assert.Equal(1, i1);
        Basics.Join2(2, "b").Split2(out i1, out s2);
        Assert.Equal((2, "b"), (i1, s2));
        Basics.Split3(Basics.Join3(3, "c", true), out i1, out s2, out b3);
        Assert.Equal((3, "c", true), (i1, s2, b3));

        // The first task sleeps, so the completion check shows that WaitAll blocked until both had
        // finished. StartNew's result is cast to Task<int> to read the values 1 and 2.
        var a = Basics.StartNew(() => { System.Threading.Thread.Sleep(100); return 1; });
        var b = Basics.StartNew(() => 2);
        Basics.WaitAll(a, b);
        Assert.True(a.IsCompleted && b.IsCompleted);
        Assert.Equal(3, ((System.Threading.Tasks.Task<int>)a).Result + ((System.Threading.Tasks.Task<int>)b).Result);

        // Update returns a lookup that creates a value only for a key it has not seen. A key keeps
        // its value even when a later Update supplies a different factory, so the factory runs
        // twice: once for k and once for other.
        var ensure = new EnsureValue<string, object>();
        int created = 0;
        var f = ensure.Update(k => { created++; return new object(); });
        var first = f("k");
        Assert.Same(first, f("k"));
        Assert.Same(first, ensure.Update(k => null)("k"));
        Assert.NotSame(first, f("other"));
        Assert.Equal(2, created);
    }

    [Fact]
    public void Collections_cons_pairwise_spreads_resize_and_feedback()
    {
        // Cons drops null arguments; Conss concatenates the arrays, and an empty one adds nothing.
        Assert.Equal(new[] { "a", "c" }, CollectionNodes.Cons("a", null, "c", null));
        Assert.Equal(new[] { 1, 2, 3 }, CollectionNodes.Conss(new[] { 1 }, new int[0], new[] { 2, 3 }));

        List<int> after, before;
        // For 1, 2, 3, after holds each element that has a predecessor and before holds each that
        // has a successor. The function form combines neighbours: 1+2 and 2+3.
        CollectionNodes.Pairwise(new[] { 1, 2, 3 }, out after, out before);
        Assert.Equal(new[] { 2, 3 }, after);
        Assert.Equal(new[] { 1, 2 }, before);
        Assert.Equal(new[] { 3, 5 }, CollectionNodes.Pairwise(new List<int> { 1, 2, 3 }, (x, y) => x + y));

        // Four values spread over a width of 1 around 0 sit at the centres of cells 0.25 wide:
        // -0.375, -0.125, 0.125, 0.375.
        Assert.Equal(new[] { -0.375f, -0.125f, 0.125f, 0.375f }, CollectionNodes.LinearSpread(0, 1, 4));
        // The same arguments reproduce the same values, and changing the third argument from 7 to
        // 8 changes them. Every value stays within 10 ± 1.
        var r = CollectionNodes.RandomSpread(10, 2, 7, 5);
        Assert.Equal(r, CollectionNodes.RandomSpread(10, 2, 7, 5));
        Assert.NotEqual(r, CollectionNodes.RandomSpread(10, 2, 8, 5));
        Assert.All(r, v => Assert.InRange(v, 9f, 11f));

        var items = new[] { new Item(), new Item(), new Item() };
        // Shrinking to one element keeps the first and disposes the two dropped ones.
        var shrunk = CollectionNodes.Resize(items, 1, () => new Item());
        Assert.Equal(new[] { items[0] }, shrunk);
        Assert.Equal(new[] { false, true, true }, items.Select(i => i.Disposed));
        // Growing back to three keeps the survivor first and fills the rest with fresh, undisposed
        // items from the factory. At unchanged length the same array comes back, so the null
        // factory is never needed.
        var grown = CollectionNodes.Resize(shrunk, 3, () => new Item());
        Assert.Same(items[0], grown[0]);
        Assert.True(grown.Skip(1).All(i => i != null && !i.Disposed && !items.Contains(i)));
        Assert.Same(grown, CollectionNodes.Resize(grown, 3, null));

        var list = items.Take(2).Select(_ => new Item()).ToList();
        var kept = list[0];
        var dropped = list[1];
        // ResizeList works in place: it returns the very list passed in, disposes the element it
        // removes and keeps the first element when growing.
        Assert.Same(list, CollectionNodes.ResizeList(list, 1, () => new Item()));
        Assert.Equal(new[] { kept }, list);
        Assert.True(dropped.Disposed && !kept.Disposed);
        CollectionNodes.ResizeList(list, 3, () => new Item());
        Assert.Equal(3, list.Count);
        Assert.Same(kept, list[0]);

        // Feedback(2) listens from the moment it is built. A subscriber arriving after 1, 2 and 3
        // therefore first receives the last two, 2 and 3, and then the live 4.
        var source = new Subject<int>();
        var fed = source.Feedback(2);
        source.OnNext(1);
        source.OnNext(2);
        source.OnNext(3);
        var late = new List<int>();
        using (fed.Subscribe(late.Add))
            source.OnNext(4);
        Assert.Equal(new[] { 2, 3, 4 }, late);
    }

    [Fact]
    public void Maths_modulo_rounding_fold_range_trig_intersection_and_mapping()
    {
        // Mod keeps the dividend's sign, so -7 mod 3 is -1; ZMod gives the non-negative result, 2.
        Assert.Equal(-1, MathNodeContainer.Mod(-7, 3));
        Assert.Equal(2, MathNodeContainer.ZMod(-7, 3));
        // Round sends halves away from zero (2.5 to 3, -2.5 to -3); RoundEven sends them to the
        // even neighbour (2.5 to 2, 3.5 to 4).
        Assert.Equal((3, -3, 2, 4), (2.5f.Round(), (-2.5f).Round(), 2.5f.RoundEven(), 3.5f.RoundEven()));
        int whole; float frac;
        (-2.75f).Frac(out whole, out frac);
        Assert.Equal((-2, -0.75f), (whole, frac));

        // FoldL folds from the left, so (1 - 2) - 3 = -4, and it yields 0 for an empty input.
        // Range takes a start and a count, so -1 and 3 give -1, 0, 1.
        Assert.Equal(-4, MathNodeContainer.FoldL(new[] { 1, 2, 3 }, (a, b) => a - b));
        Assert.Equal(0, MathNodeContainer.FoldL(new int[0], (a, b) => a - b));
        Assert.Equal(new[] { -1, 0, 1 }, MathNodeContainer.Range(-1, 3));

        // Cycles are whole turns: a quarter cycle is pi/2 and pi is half a cycle. These checks
        // compare to five decimal places.
        Assert.Equal((float)System.Math.PI / 2, MathNodeContainer.CycToRad(0.25f), 5);
        Assert.Equal(0.5f, MathNodeContainer.RadToCyc(MathNodeContainer.PI()), 5);
        Assert.Equal(2 * MathNodeContainer.PI(), MathNodeContainer.TwoPI(), 5);
        Assert.Equal(1f, MathNodeContainer.Sin(MathNodeContainer.PI() / 2), 5);
        Assert.Equal(-1f, MathNodeContainer.Cos(MathNodeContainer.PI()), 5);
        Assert.Equal(MathNodeContainer.PI() / 4, MathNodeContainer.Atan(1, 1), 5);

        // The rectangle is given by its corner p at the origin and its size s, so it spans 0 to 10
        // on both axes. The last segment starts at x 11 and only moves further right, so it
        // misses.
        var p = new Vector2(0, 0);
        var s = new Vector2(10, 10);
        Assert.True(MathNodeContainer.LineIntersectsRect(new Vector2(-5, 5), new Vector2(5, 5), p, s));   // crosses the left edge
        Assert.True(MathNodeContainer.LineIntersectsRect(new Vector2(5, -5), new Vector2(5, 15), p, s));  // crosses top and bottom
        Assert.True(MathNodeContainer.LineIntersectsRect(new Vector2(2, 2), new Vector2(8, 8), p, s));    // wholly inside
        Assert.False(MathNodeContainer.LineIntersectsRect(new Vector2(11, 0), new Vector2(20, 20), p, s));

        // 5 lies halfway through 0..10, so it maps to 150 on 100..200.
        Assert.Equal(150f, MathNodeContainer.Map(5, 0, 10, 100, 200, TMapMode.Clamp));
        // 12.5 on 0..10 is ratio 1.25. Float keeps it, Clamp cuts it to 1, Wrap keeps the 0.25
        // past 1, and Mirror reflects it back to 0.75. For -2.5, ratio -0.25, Wrap gives 0.75 and
        // Mirror gives 0.25.
        Assert.Equal(new[] { 1.25f, 1f, 0.25f, 0.75f },
            new[] { TMapMode.Float, TMapMode.Clamp, TMapMode.Wrap, TMapMode.Mirror }.Select(m => MathNodeContainer.Ratio(12.5f, 0, 10, m)));
        Assert.Equal(new[] { -0.25f, 0f, 0.75f, 0.25f },
            new[] { TMapMode.Float, TMapMode.Clamp, TMapMode.Wrap, TMapMode.Mirror }.Select(m => MathNodeContainer.Ratio(-2.5f, 0, 10, m)));
        // Mirroring repeats every 2 units, so 12.5 folds to 0.5.
        Assert.Equal(0.5f, MathNodeContainer.Map(12.5f));  // defaults: 0..1 onto 0..1, mirrored
        // An empty range, 2 to 2, gives ratio 0 rather than dividing by zero.
        Assert.Equal(0f, MathNodeContainer.Ratio(3, 2, 2, TMapMode.Float));
        // Lerp does not clamp: a t of 1.5 reaches past 20 to 25.
        Assert.Equal(25f, MathNodeContainer.Lerp(10, 20, 1.5f));
    }

    [Fact]
    public void Colours_from_hsl_components_and_known_colour_index()
    {
        // Hue 0 alone, with the other arguments left at their defaults, gives opaque pure red.
        var red = ColorNodes.HSL(0);
        Assert.Equal(new Vector4(1, 0, 0, 1), red);
        // Hue 2/3 is blue. Lightness 0.25 at full saturation halves the blue channel to 0.5, and
        // the fourth argument sets alpha to 0.5.
        var c = ColorNodes.HSL(2f / 3, 1, 0.25f, 0.5f);
        Assert.Equal(0f, c.X, 5);
        Assert.Equal(0f, c.Y, 5);
        Assert.Equal(0.5f, c.Z, 5);
        Assert.Equal(0.5f, c.W);

        // ColorJoin without an alpha gives an opaque colour.
        var joined = VVVV.Lib.Graphics.Colors.ColorJoin(0.1f, 0.2f, 0.3f);
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 1f }, new[] { joined.R, joined.G, joined.B, joined.A });

        // Colours are looked up by KnownColor index, and the same index returns the same cached
        // instance.
        var known = CgColors.ColorByIndex((int)System.Drawing.KnownColor.Orange);
        Assert.Equal((255, 165, 0, 255), (known.Red, known.Green, known.Blue, known.Alpha));
        Assert.Same(known, CgColors.ColorByIndex((int)System.Drawing.KnownColor.Orange));
    }
}
