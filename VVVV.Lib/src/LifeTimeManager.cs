/*
 * Pools items: each update appends createCount new ones and passes input to every item
 * implementing ILifeTimeManageable. It then removes those whose isAlive returns false.
 * DefaultLifeTimeManageable is a shared no-op that always reports alive.
 */
using System;
using System.Collections.Generic;
using VVVV.Core;

namespace VVVV.Lib
{
	public class DefaultLifeTimeManageable : ILifeTimeManageable
	{ 
		public static ILifeTimeManageable Default = new DefaultLifeTimeManageable();
		
		public void update2(object input)
		{
		}
		
		public bool isAlive()
		{
			return true;
		}
	}
	
	
	[Node]
	public class LifeTimeManager<T>
	{
		private List<T> Items = new List<T>();
		[Node]
		public List<T> update(int createCount, object input, Func<T> creator)
		{
			for (int i = 0; i < createCount; i++)
			{
				Items.Add(creator());
			}
			
			foreach(var item in Items)
			{
				var life = item as ILifeTimeManageable;
				if (life != null)
				{
					life.update2(input);
				}
			}
			
			// Walks backwards so RemoveAt never shifts unvisited items. Items that don't implement
			// the interface are never removed.
			for (int i = Items.Count - 1; i >= 0 ; i--)
			{
				var life = Items[i] as ILifeTimeManageable;
				if ((life != null) && (!life.isAlive()))
				{
					Items.RemoveAt(i);
				}
			}
			// Returns the internal list itself, which the next update mutates.
			return Items;
		}
	}
}
