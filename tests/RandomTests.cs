/*
 * Checks the random extensions by statistics and by contract. Shuffle must keep every item and mix
 * evenly, and RandomElement must pick from lists and sequences, reach each item, and throw on
 * empty or null input. A counted pick must give distinct items, or the whole list in order when
 * the count exceeds its size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellerix.Extensions;
using Xunit;

namespace Sellerix.Extensions.Tests
{
	public class RandomTests
	{
		[Fact]
		public void Shuffle_KeepsItemsAndMixesEvenly()
		{
			var items = Enumerable.Range(0, 10).ToArray();
			var inPlace = 0;
			for (int i = 0; i < 1000; i++)
			{
				// Each round shuffles a fresh clone of the sorted items, so the in-place count is
				// measured against positions 0 to 9.
				var array = (int[])items.Clone();
				array.Shuffle();
				Assert.Equal(items, array.OrderBy(x => x));
				inPlace += array.Where((x, j) => x == j).Count();
			}
			// An even shuffle leaves one item in place on average, about 1000 here.
			Assert.InRange(inPlace, 700, 1300);
		}

		[Fact]
		public void RandomElement_ComesFromListOrSequence()
		{
			var list = new List<string> { "a", "b", "c" };
			Assert.Contains(list.RandomElement(), list);
			Assert.InRange(Enumerable.Range(5, 3).RandomElement(), 5, 7);
		}

		[Fact]
		public void RandomElement_ReachesEveryItem()
		{
			var items = new[] { 1, 2, 3 };
			var seen = new HashSet<int>();
			// With 300 draws from three items, the chance of missing one is about 3 times
			// (2/3)^300, far too small to fail by luck.
			for (int i = 0; i < 300; i++)
			{
				seen.Add(items.RandomElement());
			}
			Assert.Equal(items, seen.OrderBy(x => x));
		}

		[Fact]
		public void RandomElement_EmptyOrNullThrows()
		{
			Assert.Throws<Exception>(() => new List<int>().RandomElement());
			Assert.Throws<ArgumentNullException>(() => ((IEnumerable<int>)null).RandomElement());
		}

		[Fact]
		public void RandomElementCount_GivesDistinctItemsOrAllInOrder()
		{
			var list = new List<int> { 1, 2, 3, 4, 5 };
			var picked = list.RandomElement(3).ToList();
			Assert.Equal(3, picked.Distinct().Count());
			Assert.All(picked, x => Assert.Contains(x, list));
			Assert.Equal(list, list.RandomElement(7));
		}
	}
}
