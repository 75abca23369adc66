/*
 * Drives the WinForms window and label nodes on a real form, counting ControlAdded and
 * ControlRemoved events to see when the window's controls are actually replaced. It also runs both
 * language-test UserNode variants, each on a fresh state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VVVV.Lib.LangTests;
using VVVV.Lib.Windows;
using Xunit;

// The WinForms nodes (a real form under Xvfb) and the language-test nodes.
public class LibraryWindowsTests
{
    [Fact]
    public void Window_shows_the_given_controls_and_replaces_them_only_when_they_change()
    {
        var labelState = new LabelState();
        var label = labelState.Label(10, 20, "hello");
        // The second call, with no text, moves the same label and leaves its text as "a label".
        Assert.Same(label, labelState.Label(30, 40));
        Assert.Equal((new Point(30, 40), "a label"), (label.Location, label.Text));
        var other = new Button { Text = "other" };

        var window = new WindowState();
        var changes = 0;
        window.ControlAdded += (s, e) => changes++;
        window.ControlRemoved += (s, e) => changes++;
        try
        {
            Assert.True(window.Visible);
            // The window lists the given controls in reverse order, and adding both raises two
            // events.
            window.Window(300, 200, new Control[] { label, other });
            Application.DoEvents();
            Assert.Equal(new Point(300, 200), window.Location);
            Assert.Equal(new Control[] { other, label }, window.Controls.Cast<Control>());
            Assert.True(label.Visible && other.Visible);
            Assert.Equal(2, changes);

            // The same controls in the same order change nothing, even when passed as a List
            // instead of an array. A new order removes and re-adds both, which raises four more
            // events.
            window.Window(0, 0, new List<Control> { label, other });
            Assert.Equal(2, changes);
            window.Window(0, 0, new Control[] { other, label });
            Assert.Equal(new Control[] { label, other }, window.Controls.Cast<Control>());
            Assert.Equal(6, changes);
            window.Window(0, 0, new Control[] { label });
            Assert.Equal(new Control[] { label }, window.Controls.Cast<Control>());
            window.Window(0, 0, null);
            Assert.Empty(window.Controls);

            window.Window(0, 0, new Control[] { label, other });
        }
        finally { window.Close(); }
        // Closing disposes the window itself.
        Assert.True(window.IsDisposed);
        Assert.False(label.IsDisposed || other.IsDisposed);   // the given controls outlive the window
    }

    [Fact]
    public void UserNode_reads_adds_and_reads_again_on_the_state()
    {
        int x;
        var state = new ConcreteState();
        // Both variants read 3 into x and leave 4 in the state.
        state.UserNode(out x);
        Assert.Equal((3, 4), (x, state.X));
        state = new ConcreteState();
        state.UserNode2(out x);
        Assert.Equal((3, 4), (x, state.X));
    }
}
