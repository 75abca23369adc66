// Stand-in for SharpDX (Direct3D 10, DXGI and the RenderForm of SharpDX.Desktop). No Direct3D
// device exists on these machines, so the device chain is plain: the swap chain's back buffer is a
// System.Drawing bitmap of the description's size, and Present shows it in the window whose handle
// the description holds.
using System;
using System.Windows.Forms;

namespace SharpDX.Windows
{
    public class RenderForm : Form
    {
        public bool AllowUserResizing
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
    }
}

namespace SharpDX.DXGI
{
    public enum Format { R8G8B8A8_UNorm }
    public enum SwapEffect { Discard }
    public enum Usage { RenderTargetOutput }
    public enum PresentFlags { None }

    public struct Rational
    {
        public Rational(int numerator, int denominator) { }
    }

    public struct ModeDescription
    {
        public int Width;
        public int Height;

        public ModeDescription(int width, int height, Rational refreshRate, Format format)
        {
            Width = width;
            Height = height;
        }
    }

    public struct SampleDescription
    {
        public SampleDescription(int count, int quality) { }
    }

    public struct SwapChainDescription
    {
        public int BufferCount { get; set; }
        public ModeDescription ModeDescription { get; set; }
        public bool IsWindowed { get; set; }
        public IntPtr OutputHandle { get; set; }
        public SampleDescription SampleDescription { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public Usage Usage { get; set; }
    }

    public class SwapChain
    {
        readonly IntPtr outputHandle;

        public SwapChain(SwapChainDescription description)
        {
            outputHandle = description.OutputHandle;
            BackBuffer = new System.Drawing.Bitmap(description.ModeDescription.Width, description.ModeDescription.Height);
        }

        public System.Drawing.Bitmap BackBuffer { get; private set; }

        public void Dispose()
        {
            BackBuffer.Dispose();
        }

        /// <summary>Copies the back buffer into the output window.</summary>
        public void Present(int syncInterval, PresentFlags flags)
        {
            var control = Control.FromHandle(outputHandle);
            if (control == null || control.IsDisposed) return;
            using (var g = control.CreateGraphics())
                g.DrawImageUnscaled(BackBuffer, 0, 0);
        }
    }
}

namespace SharpDX.Direct3D10
{
    public enum DriverType { Hardware }
    public enum DeviceCreationFlags { BgraSupport }
    public enum FeatureLevel { Level_10_0 }

    public class Device1
    {
        public static void CreateWithSwapChain(DriverType driverType, DeviceCreationFlags flags, DXGI.SwapChainDescription description,
            FeatureLevel level, out Device1 device, out DXGI.SwapChain swapChain)
        {
            device = new Device1();
            swapChain = new DXGI.SwapChain(description);
        }

        /// <summary>The plain device holds nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
