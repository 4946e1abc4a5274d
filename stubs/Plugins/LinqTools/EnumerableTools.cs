// Stands in for the LinqTools extension methods: Where and Select, deferred as in System.Linq.
using System;
using System.Collections.Generic;

namespace LinqTools
{
	public static class EnumerableTools
	{
		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
			{
				if (predicate(item))
				{
					yield return item;
				}
			}
		}

		public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			foreach (T item in source)
			{
				yield return selector(item);
			}
		}
	}
}
