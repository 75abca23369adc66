/*
 * Tests check how a resource pool hands out and reuses resources, and how a provider keeps one
 * pool per context. Thing records its own disposal, and Context raises Disposing when disposed,
 * which ends that context's pool.
 */
using System;
using OpenTK.Graphics;
using VVVV.Lib.ResourceManagement;
using Xunit;

// The resource pools and providers the OpenGL renderer rests on.
public class OpenGLResourceTests
{
    class Thing : Resource
    {
        public bool Disposed;
        protected override void Dispose(bool disposing) { Disposed = true; }
    }

    class Context : IContext
    {
        public IGraphicsContext GraphicsContext { get { return null; } }
        public event EventHandler Disposing;
        public void Dispose() { Disposing(this, EventArgs.Empty); }
    }

    class Things : ResourceProvider<Context, Thing>
    {
        protected override Thing CreateResource(Context context) { return new Thing(); }
    }

    [Fact]
    public void Pool_makes_a_resource_only_when_none_is_idle_and_reuses_the_last_returned_first()
    {
        var made = 0;
        var pool = new ResourcePool<Thing>(() => { made++; return new Thing(); });
        var a = pool.TakeOut();
        var b = pool.TakeOut();
        Assert.NotSame(a.Resource, b.Resource);
        a.Dispose();
        b.Dispose();
        var c = pool.TakeOut();
        // b went back after a, so it is the idle resource handed out next.
        Assert.Same(b.Resource, c.Resource);
        // Only the first two TakeOut calls found no idle resource.
        Assert.Equal(2, made);

        pool.Dispose();
        // a is still idle, so disposing the pool disposes it, while c is out on loan and stays
        // untouched.
        Assert.True(a.Resource.Disposed);
        Assert.False(c.Resource.Disposed);
    }

    [Fact]
    public void Provider_keeps_one_pool_per_context_and_disposes_it_with_the_context()
    {
        var provider = new Things();
        var one = new Context();
        var two = new Context();
        Thing a, b;
        using (var handle = provider.GetResource(one)) a = handle.Resource;
        using (var handle = provider.GetResource(two)) b = handle.Resource;
        Assert.NotSame(a, b);
        // Each using block returns its handle, so context one gets a back from its own pool.
        using (var handle = provider.GetResource(one)) Assert.Same(a, handle.Resource);

        one.Dispose();
        Assert.True(a.Disposed);
        Assert.False(b.Disposed);
        // Context one's old pool is gone, so a fresh pool makes a new Thing.
        using (var handle = provider.GetResource(one)) Assert.NotSame(a, handle.Resource);

        provider.Dispose();
        // Disposing the provider ends the pool still held for context two.
        Assert.True(b.Disposed);
    }
}
