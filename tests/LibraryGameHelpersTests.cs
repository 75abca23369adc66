/*
 * Tests the game's helper nodes by direct calls with small lists and numbers. The checks cover
 * outputs and, where a node reuses its inputs, that the same list instances come back. The facts
 * are independent, and callbacks either append to recording lists or do simple arithmetic, so
 * every expected value can be worked out by hand.
 */
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using VVVV.Nodes;
using Xunit;

// The game's helper nodes that the game itself does not call.
public class LibraryGameHelpersTests
{
    [Fact]
    public void Collection_helpers_split_reorder_cross_and_flatten()
    {
        var items = new List<int> { 1, 2 };
        var updated = new List<int>();
        List<int> live, artefacts, dead;
        IEnumerable<int> zombies;
        // The two items plus one created item, 3, are all updated. Item 2 is the only one the
        // death test picks, and it comes out last, after 1, 3 and the artefacts 10 and 30.
        CollectionHelpers_0.LiveAndLetDie(items, () => 3, updated.Add, x => x * 10, x => x == 2, 1, out live, out artefacts, out zombies);
        Assert.Equal(new[] { 1, 2, 3 }, updated);
        Assert.Equal(new[] { 1, 3, 10, 30, 2 }, live.Concat(artefacts).Concat(zombies));

        items = new List<int> { 1, 2, 3 };
        var graveyard = new List<int> { 99 };
        updated.Clear();
        // The item list itself comes back as the live output and the graveyard list as the dead
        // output. The graveyard's old 99 is gone, and the even 2 and the newly created 4 land
        // there after all four items were updated.
        CollectionHelpers_0.LiveAndLetDie2(items, graveyard, 1, () => 4, updated.Add, x => x % 2 == 0, out live, out dead);
        Assert.Equal(new[] { 1, 2, 3, 4 }, updated);
        Assert.Equal(new[] { 1, 3 }, live);
        Assert.Equal(new[] { 2, 4 }, dead);
        Assert.Same(items, live);
        Assert.Same(graveyard, dead);

        // BringToFront moves an existing element to the front and inserts an absent one there.
        Assert.Equal(new[] { 3, 1, 2 }, CollectionHelpers_0.BringToFront(new List<int> { 1, 2, 3 }, 3));
        Assert.Equal(new[] { 9, 1 }, CollectionHelpers_0.BringToFront(new List<int> { 1 }, 9));
        // Cross2d varies the first list fastest, and an empty list yields no points.
        Assert.Equal(new[] { new Vector2(1, 5), new Vector2(2, 5), new Vector2(1, 6), new Vector2(2, 6) },
            CollectionHelpers_0.Cross2d(new List<float> { 1, 2 }, new List<float> { 5, 6 }));
        Assert.Empty(CollectionHelpers_0.Cross2d(new List<float>(), new List<float> { 5 }));
        // One created item, 2, is added after 1, and then each element expands into itself and ten
        // times itself.
        Assert.Equal(new[] { 1, 10, 2, 20 }, CollectionHelpers_0.YouOnlyLiveTwice(new List<int> { 1 }, () => 2, x => new[] { x, x * 10 }, 1));

        var cells = Enumerable.Range(0, 3).Select(i => new TerrainCell_0(new Vector2(i, 0), Vector2.One)).ToArray();
        Assert.Equal(cells, CollectionHelpers_0.Flatten(new[] { cells.Take(2), new TerrainCell_0[0], cells.Skip(2) }));
    }

    [Fact]
    public void CreateAndReset_updates_and_recreates_on_reset()
    {
        int w;
        bool reset;
        // CreateAndReset asks the Resetter after the update, CreateAndReset2 before it.
        LifetimeNodes_0.CreateAndReset(5, () => 0, x => x + 1, x => x > 5, out w, out reset);
        // With 5, the update gives 6, which is over 5, so the result is the fresh 0 after one
        // update, 1. With 3, the updated 4 passes the check and is kept.
        Assert.Equal((1, true), (w, reset));
        LifetimeNodes_0.CreateAndReset(3, () => 0, x => x + 1, x => x > 5, out w, out reset);
        Assert.Equal((4, false), (w, reset));
        // Here 5 already exceeds 4 before any update, so it is replaced. 4 does not exceed 4 and
        // is updated to 5.
        LifetimeNodes_0.CreateAndReset2(5, () => 0, x => x + 1, x => x > 4, out w, out reset);
        Assert.Equal((1, true), (w, reset));
        LifetimeNodes_0.CreateAndReset2(4, () => 0, x => x + 1, x => x > 4, out w, out reset);
        Assert.Equal((5, false), (w, reset));
    }

    [Fact]
    public void Math_helpers_and_the_integrator()
    {
        // An angle of 0 points along +y and a quarter cycle points along +x, each at the given
        // radius.
        var v = MathHelperNodes_0.Cartesian2d(0.25f, 2);
        Assert.Equal(2f, v.X, 5);
        Assert.Equal(0f, v.Y, 5);
        Assert.Equal(new Vector2(0, 3), MathHelperNodes_0.Cartesian2d(0, 3));
        Assert.Equal(49, MathHelperNodes_0.Square(-7));
        Assert.Equal(new[] { 2, 5, 8 }, new[] { 1, 5, 9 }.Select(i => MathHelperNodes_0.Clamp(i, 2, 8)));
        Assert.Equal(new Vector2(150, -100), MathHelperNodes_0.Scale100(new Vector2(1.5f, -1)));
        // Index 4 of 5 lands just below 1 in float arithmetic, and index 5 gives 0.
        Assert.Equal(new[] { 0.99999964f, 0f }, new[] { 4, 5 }.Select(i => MathHelperNodes_0.LinearIndexer(i, 5)));
        Assert.Equal((4, 2), (MathHelperNodes_0.Max(2, 4), MathHelperNodes_0.Min(4, 2)));
        Assert.Equal((3, 3), (MathHelperNodes_0.Abs(-3), MathHelperNodes_0.Abs(3)));

        // The integrator starts at (1, 2) and adds each input to its sum, giving (4, 1) and then
        // (5, 1); reset sets a new starting sum.
        var integrator = new Integrator_for_Vector2_0(new Vector2(1, 2));
        Assert.Equal(new Vector2(4, 1), integrator.update(new Vector2(3, -1)));
        Assert.Equal(new Vector2(5, 1), integrator.update(new Vector2(1, 0)));
        integrator.reset(Vector2.Zero);
        Assert.Equal(new Vector2(0, 1), integrator.update(new Vector2(0, 1)));
    }
}
