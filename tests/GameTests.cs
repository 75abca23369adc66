/*
 * Runs the whole game in process: each root.update stands for one pass of the main loop, and keys
 * are raised by calling the window control's protected OnKeyDown and OnKeyUp through reflection.
 * The tests then read the node fields (worm aim, bullets, terrain cells, whose turn it is, the
 * current game), and read the drawn picture from the swap chain's back buffer, which they also
 * reach by reflection. ProgramTests instead starts the built VVVV.exe under mono, finds its new
 * window by title with xdotool, and checks that closing that window ends the process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Nodes;
using Xunit;

// The game as the program joins it: Root_0 owns the renderer window, the shared input handler and
// the games; keys reach the game through the window's key handlers.
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds one instance per test, so every test starts with a new Root_0 and its own
    /// window and game.
    /// </summary>
    readonly Root_0 root = new Root_0();

    Direct2DRenderer Window { get { return root.FOutput_Outputs_create_Renderer_Renderer_; } }
    /// <summary>
    /// Single throws unless root holds exactly one game, so a test that runs past the end of a game
    /// must let the next game appear before it reads Game.
    /// </summary>
    Game_0 Game { get { return root.Game.Single(); } }
    /// <summary>
    /// The worms are read anew on each access, so they always belong to the game that root holds
    /// now.
    /// </summary>
    ShootingWorm_0 Worm1 { get { return Game.FState_Outputs_create_ShootingWorm_ShootingWorm_; } }
    ShootingWorm_0 Worm2 { get { return Game.FState_Outputs_create_ShootingWorm___1_ShootingWorm___1_; } }

    // What the window shows: the swap chain's back buffer.
    Bitmap BackBuffer { get { return ((SharpDX.DXGI.SwapChain)typeof(Direct2DRenderer).GetField("swapChain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window)).BackBuffer; } }

    /// <summary>
    /// The aim starts at 0.5; the tests expect it to move by 0.01 per frame while A or D is held.
    /// </summary>
    static float Aim(ShootingWorm_0 worm) { return worm.FState_Outputs_create_Worm_Worm_.FState_Outputs_create_Integrator_Integrator_.Value; }

    void Frames(int count) { for (int i = 0; i < count; i++) root.update(); }

    // A key event as the window's own handler receives it.
    void Key(Keys key, bool down)
    {
        // Both handlers are protected members of Control, so only reflection can call them from
        // outside; the window then sees the key as if it came from the keyboard, with no focus
        // needed.
        var handler = typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
        handler.Invoke(Window, new object[] { new KeyEventArgs(key) });
    }

    /// <summary>
    /// The extra update after the release gives the game one frame to act on the release.
    /// </summary>
    void Shoot(int framesHeld)
    {
        Key(Keys.Space, true);
        Frames(framesHeld);
        Key(Keys.Space, false);
        root.update();
    }

    /// <summary>
    /// Closes the window that this test's Root_0 created.
    /// </summary>
    public void Dispose() { Window.Dispose(); }

    [Fact]
    public void StartDrawsTerrainAndWormsThatLandOnIt()
    {
        // The 100 frames give the worms time to fall and come to rest.
        Frames(100);
        foreach (var worm in new[] { Worm1, Worm2 })
        {
            var body = worm.FState_Outputs_create_Worm_Worm_;
            Assert.True(body.Speed.Length < 0.001f, "the worm has come to rest");
            // Landing is checked as exact equality between the worm's position and the position of
            // some terrain cell.
            Assert.Contains(Game.FState_Outputs_create_Terrain_Terrain_.Cells, cell => cell.FPosition_Inlets_ == body.Position);
        }
        var picture = BackBuffer;
        Assert.Equal(new Size(500, 500), picture.Size);
        Assert.Equal("Quad Engine", Window.Text);
        // Samples 100 × 100 pixels at 2 + 5k on each axis, from (2,2) to (497,497), which is one
        // pixel inside each 5-pixel square.
        var colours = Enumerable.Range(0, 100).SelectMany(x => Enumerable.Range(0, 100).Select(y => picture.GetPixel(x * 5 + 2, y * 5 + 2).ToArgb())).ToList();
        // Each of the palette colours with indices 6, 7 and 10 must appear somewhere among the
        // samples.
        foreach (var index in new[] { 6, 7, 10 })
        {
            var c = Colors.ColorByIndex(index);
            // The CrossGraphics colour is turned into a System.Drawing ARGB value so it compares
            // with GetPixel.
            Assert.Contains(Color.FromArgb(c.Alpha, c.Red, c.Green, c.Blue).ToArgb(), colours);
        }
    }

    [Fact]
    public void HoldingAOrDTurnsTheActiveWormsGun()
    {
        Frames(2);
        Key(Keys.A, true);
        Frames(10);
        Key(Keys.A, false);
        // Ten frames with A held take the aim from 0.5 to 0.6. Thirty frames with D then take it
        // to 0.3, the frames after the release change nothing, and Worm2, which is not active,
        // stays at 0.5.
        Assert.Equal(0.6f, Aim(Worm1), 3);
        Key(Keys.D, true);
        Frames(30);
        Key(Keys.D, false);
        Frames(5);
        Assert.Equal(0.3f, Aim(Worm1), 3);
        Assert.Equal(0.5f, Aim(Worm2), 3);
    }

    [Fact]
    public void ReleasingSpaceFiresOneChargedBulletThatFallsUnderGravity()
    {
        Frames(60);
        Shoot(20);
        var bullet = Worm1.Bullet.Single();
        var velocity = bullet.FState_Outputs_create_Integrator___1_Integrator___1_;
        var start = velocity.Value;
        // 20 frames held give power 10; the bullet's first frame already added one gravity step.
        Assert.Equal(10f, (start - new OpenTK.Vector2(0, 0.83f)).Length, 3);
        root.update();
        // Each frame adds 0.83 to the Y velocity and leaves X unchanged.
        Assert.Equal(0.83f, velocity.Value.Y - start.Y, 3);
        Assert.Equal(start.X, velocity.Value.X, 4);
    }

    [Fact]
    public void AFullChargeFiresByItself()
    {
        Frames(2);
        Key(Keys.Space, true);
        // After 99 frames with Space held no bullet exists yet; the next frame fires one without a
        // release.
        Frames(99);
        Assert.Empty(Worm1.Bullet);
        root.update();
        Assert.Single(Worm1.Bullet);
        Frames(5);
        // Holding Space for five more frames fires no second bullet.
        Assert.Single(Worm1.Bullet);
        Assert.Equal(5, root.FState_Outputs_create_InputHandler_InputHandler_.FState_Outputs_create_.getValue());
    }

    [Fact]
    public void ABulletHittingTheTerrainBlowsACrater()
    {
        Frames(60);
        var terrain = Game.FState_Outputs_create_Terrain_Terrain_;
        var before = terrain.Cells.Count();
        Shoot(4);
        // The loop stops as soon as the bullet is gone; the cap of 200 frames keeps a failing run
        // from looping forever.
        for (int i = 0; i < 200 && Worm1.Bullet.Count > 0; i++) root.update();
        Assert.Empty(Worm1.Bullet);
        // One more frame runs before the cells are counted.
        root.update();
        Assert.True(terrain.Cells.Count() < before - 10, "cells within radius 50 are gone");
    }

    [Fact]
    public void AShotPassesTheKeysToTheOtherWorm()
    {
        Frames(60);
        Shoot(2);
        // After the first worm's shot the turn flag flips, and A now turns Worm2 instead of Worm1.
        Assert.True(Game.Turn);
        Key(Keys.A, true);
        Frames(10);
        Key(Keys.A, false);
        Assert.Equal(0.5f, Aim(Worm1), 3);
        Assert.Equal(0.6f, Aim(Worm2), 3);
        Shoot(2);
        Assert.False(Game.Turn);
    }

    [Fact]
    public void AWormBelowTheWindowEndsTheGameAndANewOneStarts()
    {
        Frames(2);
        var first = Game;
        // Marks every terrain cell hit, so the worms have nothing left to rest on.
        foreach (var cell in first.FState_Outputs_create_Terrain_Terrain_.Cells) cell.setIsHit();
        for (int i = 0; i < 200 && root.Game.Contains(first); i++) root.update();
        Assert.DoesNotContain(first, root.Game);
        // The next game appears one update after the first one is removed; until then Game would
        // throw.
        root.update();
        Assert.NotSame(first, Game);
        Assert.NotEmpty(Game.FState_Outputs_create_Terrain_Terrain_.Cells);
    }

    [Fact]
    public void ClosingTheWindowReleasesItsSwapChainAndTheLoopsLastFrameDrawsNothing()
    {
        Frames(1);
        var picture = BackBuffer;
        Window.Close();
        root.update();   // the main loop's tick that sees the window gone
        Assert.True(Window.IsDisposed);
        // A disposed System.Drawing bitmap throws ArgumentException when Width is read, which
        // shows the swap chain released it.
        Assert.Throws<ArgumentException>(() => picture.Width);
    }
}

public class ProgramTests
{
    internal static string Run(string file, string arguments)
    {
        var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = Process.Start(info))
        {
            // Standard output is read to its end before WaitForExit, so a full pipe cannot block
            // the child process.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }
    }

    /// <summary>
    /// xdotool prints one window id per line; when no window matches, the result is a single empty
    /// string.
    /// </summary>
    static string[] Windows() { return Run("xdotool", "search --name \"Quad Engine\"").Split('\n'); }

    // The program as a player starts it; closing its window (xdotool destroys it) ends it.
    [Fact]
    public void ClosingTheWindowEndsTheProgram()
    {
        // Windows that were already open with this title are left out later, so another instance
        // is not mistaken for the new one.
        var others = Windows();
        using (var program = Process.Start(new ProcessStartInfo("mono", System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location), "VVVV.exe")) { UseShellExecute = false }))
        {
            string window = null;
            // Polls up to 100 times every 100 ms, about ten seconds in all, for the new window.
            for (int i = 0; i < 100 && window == null; i++)
            {
                Thread.Sleep(100);
                window = Windows().Except(others).FirstOrDefault();
            }
            Assert.NotNull(window);
            Thread.Sleep(500);
            // Half a second after the window appears, the program must still be running; only the
            // close should end it.
            Assert.False(program.HasExited);
            Run("xdotool", "windowclose " + window);
            Assert.True(program.WaitForExit(10000), "the program ended");
        }
    }
}
