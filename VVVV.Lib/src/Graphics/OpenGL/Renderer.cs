using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Windows.Forms;

namespace VVVV.Lib.Graphics.OpenGL
{
}
