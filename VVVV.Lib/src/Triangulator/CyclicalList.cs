/*
 * A List whose indexer wraps the index around Count, so with five items -1 reads the last item and
 * 5 reads the first.
 */
using System.Collections.Generic;

namespace Triangulator
{
	class CyclicalList<T> : List<T>
	{
		public new T this[int index]
		{
			get
			{
				// Negative indices add Count until non-negative, e.g. with Count 5, -7 becomes -2
				// and then 3; 12 becomes 2 by the modulo.
				while (index < 0)
					index = Count + index;
				if (index >= Count)
					index %= Count;
				return base[index];
			}
			set
			{
				while (index < 0)
					index = Count + index;
				if (index >= Count)
					index %= Count;
				base[index] = value;
			}
		}
		public CyclicalList()
		{
		}
		public CyclicalList(IEnumerable<T> collection)
			:
			base(collection)
		{
		}

		/// <summary>
		/// Removes by value: with duplicates, the first equal item goes, not necessarily the one at
		/// the wrapped index.
		/// </summary>
		public new void RemoveAt(int index)
		{
			Remove(this[index]);
		}
	}
}
