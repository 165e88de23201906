// Stand-in for Wintellect.PowerCollections.OrderedBag<T>: items kept sorted by a comparison, duplicates allowed.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
	public class OrderedBag<T>
	{
		private readonly List<T> items = new List<T>();
		private readonly Comparison<T> comparison;

		public OrderedBag(Comparison<T> comparison)
		{
			this.comparison = comparison ?? throw new ArgumentNullException(nameof(comparison));
		}

		public int Count => items.Count;

		// An item goes after the items that compare equal to it.
		public void Add(T item)
		{
			int lo = 0, hi = items.Count;
			while (lo < hi)
			{
				int mid = (lo + hi) / 2;
				if (comparison(items[mid], item) <= 0)
					lo = mid + 1;
				else
					hi = mid;
			}
			items.Insert(lo, item);
		}

		public T GetFirst()
		{
			if (items.Count == 0)
				throw new InvalidOperationException("The bag is empty.");
			return items[0];
		}

		public T RemoveFirst()
		{
			T first = GetFirst();
			items.RemoveAt(0);
			return first;
		}
	}
}
