/*
 * Gives first and last element lookups that return a caller-supplied fallback instead of the type
 * default. Each lookup throws on a null source or predicate.
 */
using System;
using System.Collections.Generic;

using VVVV.Core;


namespace VVVV.Lib.Linq
{
	public static class EnumerableNodes
	{
		[Node]
		public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue)
		{
			if (source == null) throw new ArgumentNullException("source");
			
			// Only the first MoveNext is needed; an empty sequence falls through to the fallback.
			using (var e = source.GetEnumerator())
				if (e.MoveNext()) return e.Current;
			
			return defaultValue;
		}
		
		[Node]
		public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue, Func<T, bool> predicate)
		{
			if (source == null) throw new ArgumentNullException("source");
			if (predicate == null) throw new ArgumentNullException("predicate");
			
			var result = defaultValue;
			using (var e = source.GetEnumerator())
			{
				// Stops at the first match. For example, {1, 2, 3} with an odd test yields 1, and
				// with no match yields defaultValue.
				while (e.MoveNext())
				{
					if (predicate(e.Current))
					{
						result = e.Current;
						break;
					}
				}
			}
			
			return result;
		}
		
		[Node]
		public static T LastOrDefault<T>(this IEnumerable<T> source, T defaultValue)
		{
			if (source == null) throw new ArgumentNullException("source");
			
			var result = defaultValue;
			// Walks the whole sequence, so it does not return on an endless source.
			foreach (var value in source)
			{
				result = value;
			}
			
			return result;
		}
		
		[Node]
		public static T LastOrDefault<T>(this IEnumerable<T> source, T defaultValue, Func<T, bool> predicate)
		{
			if (source == null) throw new ArgumentNullException("source");
			if (predicate == null) throw new ArgumentNullException("predicate");
			
			var result = defaultValue;
			using (var e = source.GetEnumerator())
			{
				// Keeps overwriting on each match, so {1, 2, 3} with an odd test yields 3.
				while (e.MoveNext())
				{
					if (predicate(e.Current))
					{
						result = e.Current;
					}
				}
			}
			
			return result;
		}
	}
}
