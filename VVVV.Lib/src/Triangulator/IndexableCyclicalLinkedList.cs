/*
 * A LinkedList with wrapped index access. The indexer normalises the index the same way
 * CyclicalList does, then walks forward from First, so each lookup costs time linear in the index.
 */
using System;
using System.Collections.Generic;

namespace Triangulator
{
	class IndexableCyclicalLinkedList<T> : LinkedList<T>
	{
		public new LinkedListNode<T> this[int index]
		{
			get
			{
				while (index < 0)
					index = Count + index;
				if (index >= Count)
					index %= Count;

				var node = First;
				for (int i = 0; i < index; i++)
					node = node.Next;
				return node;
			}
		}

		/// <summary>
		/// Removes the exact node found at the wrapped index, so duplicate values do not matter
		/// here.
		/// </summary>
		public new void RemoveAt(int index)
		{
			Remove(this[index]);
		}

		/// <summary>
		/// Each this[i] walks again from First, so a full search costs time quadratic in Count.
		/// </summary>
		public int IndexOf(T item)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Value.Equals(item))
					return i;
			return -1;
		}
	}
}
