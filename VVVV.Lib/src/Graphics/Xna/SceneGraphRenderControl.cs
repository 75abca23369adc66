/*
 * Windows Forms control that draws a scene graph through an XnaRenderEngine on the base control's
 * graphics device. Update, the node entry point, only stores the scene and clear color and
 * invalidates the control. Initialize builds the engine, camera and shared resources, and Draw
 * hands the stored state to the engine. Resize keeps the engine's context size in step with the
 * client area, and Dispose releases the engine before the base control.
 */
using System;

namespace VVVV.Lib.Graphics.Xna
{
    public class SceneGraphRenderControl : GraphicsDeviceControl
    {
        
        XnaRenderEngine renderengine = null;
        SceneElement scene;
        XnaResources soup;
        Microsoft.Xna.Framework.Color ClearColor;
        private readonly SceneElement defaultScene = new GroupSceneElement();

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (renderengine != null)
            {
                renderengine.Dispose();
                renderengine = null;
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Init

        public void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // glControl
            // 
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "glControl";
            this.Resize += new System.EventHandler(this.glControl_Resize);
            this.ResumeLayout(false);
        }
        #endregion

        #region ctor
        readonly ServiceContainer serviceProvider = new ServiceContainer();
        public SceneGraphRenderControl()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region VL Specific

        [VVVV.Core.Node(Name = "Render")]
        public void Update(
            SceneElement scene,
            global::OpenTK.Graphics.Color4 clearColor
            )
        {
            Visible = true;
            ClearColor = clearColor.ToXnaColor();
            // A null scene falls back to an empty group.
            this.scene = scene != null ? scene : defaultScene;
            Invalidate();
        }
        #endregion

        #region overrides
        private void UpdateContextSize()
        {
            // Odd client sizes are rounded down to even, so 801 by 600 gives a context of 800 by
            // 600.
            Func<int, int> ensureEven = (x) => (x % 2 == 0) ? x : x - 1;
            renderengine.Context.Width = ensureEven(ClientSize.Width);
            renderengine.Context.Height = ensureEven(ClientSize.Height);
        }

        private void glControl_Resize(object sender, EventArgs e)
        {
            // Before Initialize there is no engine to size; Initialize sizes it itself.
            if (renderengine == null) return;
            MakeCurrent();
            UpdateContextSize();
            Invalidate();
        }

        protected override void Initialize()
        {
            renderengine = new XnaRenderEngine(GraphicsDevice);
            renderengine.Handle = Handle;
            renderengine.Camera = new Camera();
            UpdateContextSize();
            soup = new XnaResources(GraphicsDevice, serviceProvider);
            renderengine.Soup = soup;
        }

        protected override void Draw()
        {
            // The stored Xna color's byte channels are turned back into a Color4, so the clear
            // color is held at 8 bits per channel.
            renderengine.ClearColor = new global::OpenTK.Graphics.Color4(ClearColor.R,ClearColor.G,ClearColor.B,ClearColor.A);
            // Before the first Update, the empty default scene is drawn.
            renderengine.Render(scene ?? defaultScene);
        }
        #endregion
    }
}
