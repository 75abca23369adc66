/*
 * Keeps one live subscription whose inputs are checked on each call. It disposes and resubscribes
 * only when the source or either callback changes. Calling it again with the same arguments does
 * nothing.
 */
using System;
using System.Reactive.Linq;

using VVVV.Core;


namespace VVVV.Lib.Linq
{
	public class Subscription<T> : IDisposable
	{
		private Action<T> FOnNext;
		private Action FOnCompleted;
		
		private IObservable<T> FSource;
		private IDisposable FSubscription;
		
		[Node]
		public void Subscribe(IObservable<T> source, Action<T> onNext = null, Action onCompleted = null)
		{
			// Delegates are compared with !=, which compares their targets and methods.
			if (FSource != source || FOnNext != onNext || FOnCompleted != onCompleted)
			{
				if (FSubscription != null) FSubscription.Dispose();
				
				FSource = source;
				FOnNext = onNext;
				FOnCompleted = onCompleted;
				
				if (FSource != null)
				{
					// onCompleted is passed on only together with onNext; without onNext, the
					// subscription runs with no callbacks.
					if (onNext != null)
					{
						if (onCompleted != null)
						{
							FSubscription = source.Subscribe(onNext, onCompleted);
						}
						else
						{
							FSubscription = source.Subscribe(onNext);
						}
					}
					else
					{
						FSubscription = source.Subscribe();
					}
				}
			}
		}
		
		#region IDisposable
		
		public void Dispose()
		{
			if (FSubscription != null)
			{
				FSubscription.Dispose();
				FSubscription = null;
			}
		}
		
		#endregion
	}
}
