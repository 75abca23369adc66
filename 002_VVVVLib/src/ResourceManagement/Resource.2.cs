using System;


namespace VVVV.Lib.ResourceManagement
{
	/// <summary>
	/// Base for GL-backed objects whose lifetime is managed by a provider.
	/// </summary>
	public abstract class Resource : Disposable
	{
		public event EventHandler Disposing;
	}
}
