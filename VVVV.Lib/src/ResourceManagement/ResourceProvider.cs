using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

namespace VVVV.Lib.ResourceManagement
{
    /// <summary>
    /// Keeps one resource pool per context. A pool is created on the first request for its context
    /// and is disposed when that context raises Disposing or when the provider is disposed.
    /// </summary>
    public abstract class ResourceProvider<TContext, TResource> : IDisposable
        where TContext : IContext
        where TResource : IResource
    {
        private readonly ConcurrentDictionary<TContext, ResourcePool<TResource>> FResourcePools =
            new ConcurrentDictionary<TContext, ResourcePool<TResource>>();

        /// <summary>
        /// Creates a new resource for the given context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected abstract TResource CreateResource(TContext context);

        public virtual void Dispose()
        {
            // Dispose all resource pools which will result in calling dispose on all IResource instances.
            // Each context is let go of too, so it no longer holds a reference to this provider.
            foreach (var entry in FResourcePools)
            {
                entry.Key.Disposing -= HandleContextDisposing;
                entry.Value.Dispose();
            }
            FResourcePools.Clear();
        }

        /// <summary>
        /// Retrieves an existing resource from the pool or creates a new one for the provided context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public ResourcePoolHandle<TResource> GetResource(TContext context)
        {
            ResourcePool<TResource> pool;
            if (!FResourcePools.TryGetValue(context, out pool))
            {
                // The subscription is made only when the pool is created, so each context is
                // hooked once and its pool goes away together with it.
                context.Disposing += HandleContextDisposing;
                // The factory captures the context, so every resource this pool creates belongs to
                // that context.
                pool = new ResourcePool<TResource>(() => CreateResource(context));
                FResourcePools[context] = pool;
            }
            // Callers dispose the returned handle once they are done with it; Drawer does this
            // with using blocks.
            return pool.TakeOut();
        }

        private void HandleContextDisposing(object sender, EventArgs e)
        {
            var context = (TContext)sender;
            // Unsubscribing means the context no longer holds a reference to this provider, and
            // the handler is not called again for that context.
            context.Disposing -= HandleContextDisposing;
            CleanUp(context);
        }

        internal event EventHandler DisposingResources;

        /// <summary>
        /// Completely disposes all resources for all contexts in a 
        /// thread-safe way.
        /// </summary>
        protected void CleanUpAll()
        {
            if (DisposingResources != null)
                DisposingResources(this, EventArgs.Empty);

            // We're disposing the context here so all resources will be
            // disposed too. So instead of locking, we will just iterate over
            // a copy of the keys in order to not crash with a
            // "Collection was modified" exception.
            foreach (var context in FResourcePools.Keys.ToArray())
            {
                CleanUp(context);
            }
        }

        /// <summary>
        /// Completely disposes all resources for the given
        /// and the corresponding resource pool in a thread-safe way.
        /// </summary>
        /// <param name="context"></param>
        private void CleanUp(TContext context)
        {
            ResourcePool<TResource> pool;
            if (FResourcePools.TryGetValue(context, out pool))
            {
                // The pool is disposed before its entry is removed from the dictionary.
                pool.Dispose();
                FResourcePools.TryRemove(context, out pool);
            }
        }

        /// <summary>
        /// Completely disposes the given resource.
        /// </summary>
        /// <param name="resource"></param>
        protected void DisposeResource(TResource resource)
        {
            // Stops at the first pool that accepts the resource as its own.
            foreach (var pool in FResourcePools.Values)
            {
                if (pool.DisposeResource(resource))
                    break;
            }
        }

        /// <summary>
        /// Lazy iterator that walks the live pools each time it is enumerated.
        /// </summary>
        protected IEnumerable<TResource> GetAllResources()
        {
            foreach (var pool in FResourcePools.Values)
            {
                foreach (var resource in pool.Resources)
                {
                    yield return resource;
                }
            }
        }
    }
}
