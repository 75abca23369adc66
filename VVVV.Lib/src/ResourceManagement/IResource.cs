/*
 * Resources are disposable and, like contexts, raise a Disposing event.
 */
using System;

namespace VVVV.Lib.ResourceManagement
{
    public interface IResource : IDisposable
    {
        event EventHandler Disposing;
    }

    public partial interface IContext
    {
        event EventHandler Disposing;
    }
}
