/*
 * Picks one or several random elements from a sequence, using CustomRandom.RandomRange with the
 * list's Count as the upper bound. Sequences that are not lists are first copied into a List so
 * they can be indexed.
 */
using System;
using System.Collections.Generic;
using Sellerix.Common;

namespace Sellerix.Extensions
{
	public static class EnumerableExt
	{
		public static T RandomElement<T>(this IEnumerable<T> enumerable)
		{
			if(enumerable == null)
				throw new ArgumentNullException("enumerable");

			// Lists and arrays are used as they are, and any other sequence is enumerated once
			// into a new List.
			var listCast = enumerable as IList<T> ?? new List<T>(enumerable);
			return RandomElement(listCast);
		}

		public static T RandomElement<T>(this IList<T> enumerable)
		{
			if (enumerable == null)
				throw new ArgumentNullException("enumerable");

			if(enumerable.Count == 0)
				throw new Exception("Can't get random element from list. List not contains element.");
			var index = CustomRandom.RandomRange(0, enumerable.Count);
			return enumerable[index];
		}

		public static IEnumerable<T> RandomElement<T>(this IEnumerable<T> enumerable, int count)
		{
			if (enumerable == null)
				throw new ArgumentNullException("enumerable");

			var listCast = enumerable as IList<T> ?? new List<T>(enumerable);
			return RandomElement(listCast, count);
		}

		public static IEnumerable<T> RandomElement<T>(this IList<T> list, int count)
		{
			// This method yields, so the null and empty checks run only when enumeration starts,
			// not at the call.
			if (list == null)
				throw new ArgumentNullException("list");

			if(list.Count == 0)
				throw new Exception("Can't get random elements from list. List not contains element.");

			if (count == 1)
			{
				yield return RandomElement(list);
				yield break;
			}

			// When count reaches the list size, every item comes back in list order without
			// shuffling.
			if (list.Count <= count)
			{
				foreach (var item in list)
				{
					yield return item;
				}
				yield break;
			}

			// Distinct indexes are drawn by retrying duplicates, and since count is below Count
			// here an unused index always remains. For example, asking for 3 of 10 yields 3
			// different items.
			var indexes = new List<int>(count);
			for (int i = 0; i < count; i++)
			{
				int index;
				do
				{
					index = CustomRandom.RandomRange(0, list.Count);
				}
				while (indexes.Contains(index));
				indexes.Add(index);
				yield return list[index];
			}
		}
	}
}
