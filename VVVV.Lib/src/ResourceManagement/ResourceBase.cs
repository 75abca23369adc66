using System;
using System.Collections.Generic;

namespace VVVV.Lib.ResourceManagement
{
    /// <summary>
    /// Represents a handle to a used resource. As soon as it is disposed the resource is put back to its pool.
    /// </summary>
    /// <typeparam name="TResource">Base class of IDisposable type</typeparam>
    public class ResourcePoolHandle<TResource> : IDisposable where TResource : IDisposable
    {
        private readonly TResource FResource;
        private readonly ResourcePool<TResource> FPool;

        public ResourcePoolHandle(TResource resource, ResourcePool<TResource> pool)
        {
            FResource = resource;
            FPool = pool;
        }

        /// <summary>
        /// Each call pushes the resource onto the pool again, so a handle must be disposed only
        /// once. The resource itself stays alive.
        /// </summary>
        public void Dispose()
        {
            FPool.PutBack(this);
        }

        public TResource Resource
        {
            get { return FResource; }
        }
    }

    /// <summary>
    /// Allows the sharing of disposable resources (TResource) within this application.
    /// Resources can be taken out, whose handles need to be disposed to put them back to the pool-stack.
    /// 
    /// Uses a stack to keep track of available resources.
    /// </summary>
    /// <typeparam name="TResource">Base class of IDisposable type</typeparam>
    /// <remarks>
    /// Use Resources to obtain an enumerable of all resources created by this pool.
    /// </remarks>
    public class ResourcePool<TResource> : IDisposable where TResource : IDisposable
    {
        #region Nested Classes

        public class ResourceEventArgs : EventArgs
        {
            public TResource Resource { get; private set; }

            public ResourceEventArgs(TResource resource)
            {
                Resource = resource;
            }
        }
        #endregion

        #region Methods

        private Func<TResource> FResourceConstructor;

        /// <summary>
        /// Holds only idle resources. Taken-out ones are not tracked until their handles are
        /// disposed.
        /// </summary>
        private Stack<TResource> FResourceStack = new Stack<TResource>();

        public ResourcePool(Func<TResource> resourceConstructor)
        {
            FResourceConstructor = resourceConstructor;
        }

        public void Dispose()
        {
            DisposeResources();
        }

        /// <summary>
        /// Returns an existing TResource if available or builds a new one.
        /// </summary>
        /// <returns>A disposable handle encompassing the resource.</returns>
        /// <remarks>
        /// If no resources are available then new resources are created as needed.
        /// 
        /// Dispose of handles to put them back.
        /// </remarks>
        public ResourcePoolHandle<TResource> TakeOut()
        {
            TResource resource;

            // The constructor runs only when no idle resource exists. The most recently returned
            // resource is reused first.
            if (FResourceStack.Count == 0)
            {
                resource = FResourceConstructor();
            }
            else
            {
                resource = FResourceStack.Pop();
            }

            return new ResourcePoolHandle<TResource>(resource, this);
        }

        internal void PutBack(ResourcePoolHandle<TResource> resourceHandle)
        {
            FResourceStack.Push(resourceHandle.Resource);
        }

        public bool DisposeResource(TResource resource)
        {
            // Only an idle resource can be disposed here; a taken-out one returns false and stays
            // alive.
            if (FResourceStack.Contains(resource))
            {
                Stack<TResource> newS = new Stack<TResource>();
                // Rebuilding through a second stack removes every reference-equal entry, but
                // reverses the order of the rest.
                while (FResourceStack.Count != 0)
                {
                    var curResource = FResourceStack.Pop();
                    if (!object.ReferenceEquals(curResource, resource))
                    {
                        newS.Push(curResource);
                    }
                }
                FResourceStack = newS;

                resource.Dispose();
                return true;
            }
            return false;
        }

        public void DisposeResources()
        {
            // Disposes only idle resources; resources still taken out are untouched.
            foreach (TResource resource in FResourceStack)
            {
                resource.Dispose();
            }
            FResourceStack.Clear();
        }

        /// <summary>
        /// Enumerates all Resources in this pool without taking them out of it.
        /// </summary>
        public IEnumerable<TResource> Resources
        {
            // Yields the live stack, top first. Taking out or putting back while enumerating
            // throws InvalidOperationException.
            get { return FResourceStack; }
        }
        #endregion
    }
}
