/*
 * Owns one OpenGL buffer object that is filled once from a struct array with static-draw usage;
 * the constructor generates, binds, uploads and unbinds it, so it needs a current GL context, and
 * Dispose deletes it.
 */
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Runtime.InteropServices;
using VVVV.Lib.ResourceManagement;

namespace VVVV.Lib.Graphics.OpenGL
{
    public class BufferResource<T> : IDisposable where T : struct
    {
        private readonly IGraphicsContext FContext;
        private readonly int FHandle;
        public int Handle { get { return FHandle; } }

        public BufferTarget Target { get; private set; }
        public int DataLength { get; private set; }

        public BufferResource(IGraphicsContext gc, T[] data, BufferTarget target = BufferTarget.ArrayBuffer)
        {
            FContext = gc;
            Target = target;
            DataLength = data.Length;

            GL.GenBuffers(1, out FHandle);
            GL.BindBuffer(target, FHandle);
            if (data.Length > 0)
                GL.BufferData(target, new IntPtr(Marshal.SizeOf(data[0]) * data.Length), data, BufferUsageHint.StaticDraw);
            GL.BindBuffer(target, 0);
        }

        public void Dispose()
        {
            var handle = FHandle;
            GL.DeleteBuffers(1, ref handle);
        }
    }
}
