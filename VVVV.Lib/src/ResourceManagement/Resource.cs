/*
 * Base for disposable resources: Dispose raises Disposing, clears its subscribers so that a second
 * Dispose raises nothing, then calls the subclass's Dispose(true).
 */
using System;

namespace VVVV.Lib.ResourceManagement
{
    public abstract class Resource : IResource
    {
        protected abstract void Dispose(bool disposing);

        public event EventHandler Disposing;

        public void Dispose()
        {
            if (Disposing != null)
            {
                Disposing(this, EventArgs.Empty);
                Disposing = null;
            }
            Dispose(true);
        }
    }
}
