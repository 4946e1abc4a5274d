using System.Collections.Generic;

namespace SyroLio.Core
{
	/// <summary>
	/// One instance per key: adding an item whose key is known merges it into the stored instance and returns that.
	/// </summary>
	public abstract class IdentityMap<T> where T : class
	{
		private readonly Dictionary<string, T> _items = new Dictionary<string, T>();

		protected abstract string MakeKey(T item);

		protected abstract void Merge(T currentItem, T updatedItem);

		public T Add(T item)
		{
			string key = MakeKey(item);
			T current;
			if (_items.TryGetValue(key, out current))
			{
				Merge(current, item);
				return current;
			}

			_items.Add(key, item);
			return item;
		}
	}
}
