using System;
using System.Windows.Forms;
using VVVV.Lib.Animation;

namespace VVVV.Lib.Runtime
{
    public static class WinFormsMainLoop
    {
        public static void Run<T>(Func<T> creator, Action<T> updater)
        {
            //Call these methods BEFORE any controls are actually created.
            Application.EnableVisualStyles();
            //Sets the UseCompatibleTextRendering property to the specified value. 
            //If you call this method and set the compatibility to false then Every Control that you will use in your app 
            //will have its UseComaptibleTextRendering property set to false by this one call!!!
            Application.SetCompatibleTextRenderingDefault(false);
            // The creator runs after the visual style calls, so the forms it creates pick up those
            // settings.
            var state = creator();

            var initialFormCount = Application.OpenForms.Count;
            var timer = new Timer();
            // A Windows Forms timer ticks on the UI thread, so the updater may touch controls
            // directly. Its real resolution is coarser than 15 ms.
            timer.Interval = 15;
            timer.Tick += (s, e) =>
            {
                FrameClock.GlobalFrameClock.NextFrame();
                updater(state);

                // Exits once any window open after creation is closed. If the creator opened none,
                // the count can never drop.
                if (Application.OpenForms.Count < initialFormCount)
                    Application.Exit();
            };
            timer.Start();
            //message pump
            Application.Run();
        }
    }
}
