/*
 * Checks the library's Linq and Rx helper nodes, the splitting of mouse and keyboard
 * notifications, the lifetime manager, file writing and the UI element helpers. Notifications are
 * built directly over a fixed 40 by 30 area and pushed through Rx subjects. Callbacks append to
 * lists so that order and counts can be asserted. Small nested classes implement the lifetime and
 * UI interfaces with just enough behaviour to observe the calls made on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using OpenTK;
using VVVV.Lib;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Input;
using VVVV.Lib.Linq;
using VVVV.Utils.Input;
using Xunit;

// Linq and Rx nodes, input split nodes, lifetimes, file output, UI elements.
public class LibraryInputTests
{
    /// <summary>
    /// Client area passed to every mouse notification; Split reports it back as (40, 30).
    /// </summary>
    static readonly Size Area = new Size(40, 30);

    [Fact]
    public void Enumerable_nodes_fall_back_to_the_given_default()
    {
        var empty = new int[0];
        var xs = new[] { 1, 2, 3, 4 };
        Func<int, bool> even = x => x % 2 == 0;
        // With no match the default 7 comes back; with the even predicate the first match is 2 and
        // the last is 4.
        Assert.Equal((7, 1, 7, 2), (EnumerableNodes.FirstOrDefault(empty, 7), EnumerableNodes.FirstOrDefault(xs, 7),
            EnumerableNodes.FirstOrDefault(new[] { 1 }, 7, even), EnumerableNodes.FirstOrDefault(xs, 7, even)));
        Assert.Equal((7, 4, 7, 4), (EnumerableNodes.LastOrDefault(empty, 7), EnumerableNodes.LastOrDefault(xs, 7),
            EnumerableNodes.LastOrDefault(new[] { 1 }, 7, even), EnumerableNodes.LastOrDefault(xs, 7, even)));
    }

    [Fact]
    public void Observable_nodes_route_each_kind_to_its_callback()
    {
        var log = new List<string>();
        var mice = new Subject<MouseNotification>();
        var passed = new List<MouseNotification>();
        // Each notification kind goes to its own callback while the stream still passes all four
        // on. The second subscription shows that null callbacks are accepted.
        using (mice.DoWithMouse(d => log.Add("down " + d.Buttons), m => log.Add("move " + m.Position.X),
                   u => log.Add("up " + u.Buttons), w => log.Add("wheel " + w.WheelDelta)).Subscribe(passed.Add))
        using (mice.DoWithMouse(null, null, null, null).Subscribe())
        {
            mice.OnNext(new MouseDownNotification(Point.Empty, Area, MouseButtons.Left));
            mice.OnNext(new MouseMoveNotification(new Point(3, 4), Area));
            mice.OnNext(new MouseUpNotification(Point.Empty, Area, MouseButtons.Right));
            mice.OnNext(new MouseWheelNotification(Point.Empty, Area, 120));
        }
        var keys = new Subject<KeyNotification>();
        // Keyboard notifications are routed the same way, to the down, press and up callbacks.
        using (keys.DoWithKeyboard(d => log.Add("kdown " + d.KeyCode), p => log.Add("press " + p.KeyChar), u => log.Add("kup " + u.KeyCode)).Subscribe())
        {
            keys.OnNext(new KeyDownNotification(Keys.A));
            keys.OnNext(new KeyPressNotification('a'));
            keys.OnNext(new KeyUpNotification(Keys.A));
        }
        Assert.Equal(new[] { "down Left", "move 3", "up Right", "wheel 120", "kdown A", "press a", "kup A" }, log);
        Assert.Equal(4, passed.Count);
    }

    [Fact]
    public void Subscription_resubscribes_only_on_change_and_disposes()
    {
        int subscribed = 0, live = 0;
        var source = Observable.Create<int>(o => { subscribed++; live++; return () => live--; });
        Action<int> onNext = _ => { };
        var subscription = new Subscription<int>();
        // Repeating the same source and callback keeps the existing subscription. A different set
        // of callbacks resubscribes and ends the old subscription, so live stays 1.
        subscription.Subscribe(source, onNext);
        subscription.Subscribe(source, onNext);
        Assert.Equal((1, 1), (subscribed, live));
        subscription.Subscribe(source, _ => { }, () => { });
        Assert.Equal((2, 1), (subscribed, live));
        subscription.Subscribe(source);
        Assert.Equal((3, 1), (subscribed, live));
        // A null source only ends the current subscription; Dispose below does the same for the
        // last one.
        subscription.Subscribe(null);
        Assert.Equal((3, 0), (subscribed, live));
        subscription.Subscribe(source);
        subscription.Dispose();
        Assert.Equal((4, 0), (subscribed, live));
    }

    [Fact]
    public void Split_nodes_give_key_position_area_buttons_and_wheel()
    {
        Keys key;
        char c;
        new KeyUpNotification(Keys.Space).Split(out key);
        new KeyPressNotification('x').Split(out c);
        Assert.Equal((Keys.Space, 'x'), (key, c));

        Vector2 pos, area;
        bool left, middle, right;
        int delta;
        var at = new Point(3, 4);
        var expected = (new Vector2(3, 4), new Vector2(40, 30));
        new MouseMoveNotification(at, Area).Split(out pos, out area);
        Assert.Equal(expected, (pos, area));
        ((MouseButtonNotification)new MouseDownNotification(at, Area, MouseButtons.Middle)).Split(out pos, out area, out left, out middle, out right);
        Assert.Equal((expected, false, true, false), ((pos, area), left, middle, right));
        new MouseDownNotification(at, Area, MouseButtons.Left | MouseButtons.Right).Split(out pos, out area, out left, out middle, out right);
        Assert.Equal((expected, true, false, true), ((pos, area), left, middle, right));
        new MouseUpNotification(at, Area, MouseButtons.Right).Split(out pos, out area, out left, out middle, out right);
        Assert.Equal((expected, false, false, true), ((pos, area), left, middle, right));
        new MouseWheelNotification(at, Area, -240).Split(out pos, out area, out delta);
        Assert.Equal((expected, -240), ((pos, area), delta));

        // OfMouseButtons keeps only button notifications, so the move and wheel entries are
        // dropped.
        var buttons = new MouseNotification[] { new MouseMoveNotification(at, Area), new MouseUpNotification(at, Area, MouseButtons.Left), new MouseWheelNotification(at, Area, 1) }
            .ToObservable().OfMouseButtons().ToEnumerable().ToList();
        Assert.Equal(MouseNotificationKind.MouseUp, Assert.Single(buttons).Kind);
    }

    /// <summary>
    /// Loses one life per update and counts as alive while its life is above zero, recording every
    /// input it receives.
    /// </summary>
    class Mortal : ILifeTimeManageable
    {
        public int Life;
        public List<object> Inputs = new List<object>();
        public void update2(object input) { Inputs.Add(input); Life--; }
        public bool isAlive() { return Life > 0; }
    }

    [Fact]
    public void LifeTimeManager_creates_updates_and_drops_what_is_no_longer_alive()
    {
        var manager = new LifeTimeManager<object>();
        var lives = new Queue<int>(new[] { 1, 2 });
        // Two Mortals are created with lives 1 and 2 and updated with a. The first reaches 0 and
        // is dropped; the second keeps 1.
        var items = manager.update(2, "a", () => new Mortal { Life = lives.Dequeue() });
        var survivor = (Mortal)Assert.Single(items);
        Assert.Equal(1, survivor.Life);
        // The next update returns the same list. The survivor gets b, reaches 0 and is dropped,
        // while the created string is kept.
        Assert.Same(items, manager.update(1, "b", () => "immortal"));
        Assert.Equal(new object[] { "immortal" }, items);
        Assert.Equal(new object[] { "a", "b" }, survivor.Inputs);
    }

    [Fact]
    public void WriteToFile_writes_only_when_asked()
    {
        var file = Path.Combine(Path.GetTempPath(), "vvvv-io-" + Guid.NewGuid() + ".txt");
        try
        {
            // Without the third argument nothing is written, though true is returned. With it,
            // each call replaces the file's text.
            Assert.True(IO.WriteToFile(file, "no"));
            Assert.False(File.Exists(file));
            IO.WriteToFile(file, "first", true);
            IO.WriteToFile(file, "second", true);
            Assert.Equal("second", File.ReadAllText(file));
        }
        finally { File.Delete(file); }
    }

    class Element : IUIElement3
    {
        public string Name;
        public Element[] Children;
        public bool HitTest(Vector2 point) { return false; }
        public void Click() { }
        public IRenderable GetLayer(bool focused) { return null; }
        public IMouseSensitive GetMouseHandler() { return null; }
        public IKeyboardSensitive GetKeyboardHandler() { return null; }
        public IEnumerable<IUIElement3> GetChildren() { return Children; }
    }

    [Fact]
    public void UI_elements_flatten_pre_order_and_the_default_draggable_stays_put()
    {
        var tree = new Element { Name = "root", Children = new[] {
            new Element { Name = "a", Children = new[] { new Element { Name = "a1" } } },
            new Element { Name = "b", Children = new Element[0] } } };
        // Flatten lists each element before its children, depth first.
        Assert.Equal(new[] { "root", "a", "a1", "b" }, UIElement3Flatten.Flatten(tree).Select(e => ((Element)e).Name));

        // The default draggable ignores both setters and is never hit.
        var draggable = DefaultDraggable.Default;
        draggable.SetPos(new Vector2(5, 5));
        draggable.SetDragState(true);
        Assert.Equal((Vector2.Zero, false, false), (draggable.GetPos(), draggable.GetDragState(), draggable.IsHit(Vector2.Zero)));
    }
}
