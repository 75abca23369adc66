using System;


namespace VVVV.Lib.ResourceManagement
{
	/// <summary>
	/// Takes a resource source and an optional activation expression to make a
	/// resource <i>activateable</i> per node.
	/// By default, if passed activation expression is <c>null</c>, activation
	/// does nothing.
	/// </summary>
	/// <typeparam name="TResource">The type of the resource to be activated.</typeparam>
	/// <typeparam name="TResourceSource">The type of the resource source.</typeparam>
	public class ResourceActor<TResource, TResourceSource>
	{
		/// <summary>
		/// Shared no-op used when no activation is given.
		/// </summary>
		private static readonly Action<TResource> NoActivation = r => {};
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="source">The resource source.</param>
		/// <param name="activate">The optional activation expression.</param>
		public ResourceActor(TResourceSource source, Action<TResource> activate = null)
		{
			Source = source;
			// Activate is never null, so callers can invoke it without checking.
			Activate = activate ?? NoActivation;
		}
		
		/// <summary>
		/// The resource source of this resource actor.
		/// </summary>
		public TResourceSource Source { get; private set; }
		
		/// <summary>
		/// The activation expression of this resource actor.
		/// </summary>
		public Action<TResource> Activate { get; private set; }
	}
}
