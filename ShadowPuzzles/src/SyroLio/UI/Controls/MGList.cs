using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.UI.Controls
{
	/// <summary>
	/// A vertical list: its controller gives the rows, which are stacked one row height apart
	/// and reused on the next InvalidateData.
	/// </summary>
	public class MGList : MGComponent
	{
		private readonly List<MGComponent> _rows = new List<MGComponent>();
		private readonly Queue<MGComponent> _freeRows = new Queue<MGComponent>();

		public MGListController ListController { get; set; }

		/// <summary>
		/// Every row made so far, shown or waiting for reuse.
		/// </summary>
		public IEnumerable<MGComponent> RowList
		{
			get { return _rows; }
		}

		public MGComponent DequeueRow()
		{
			return _freeRows.Count > 0 ? _freeRows.Dequeue() : null;
		}

		/// <summary>
		/// Without a controller yet (its model set before its own start) there is nothing to ask; the controller calls
		/// this again once it is attached.
		/// </summary>
		public void InvalidateData()
		{
			if (ListController == null)
			{
				return;
			}
			_freeRows.Clear();
			foreach (MGComponent row in _rows)
			{
				row.gameObject.SetActive(false);
				_freeRows.Enqueue(row);
			}

			float height = ListController.GetListRowHeight(this);
			int count = ListController.GetListRowCount();
			for (int i = 0; i < count; i++)
			{
				MGComponent row = ListController.GetListRow(this, i);
				if (!_rows.Contains(row))
				{
					_rows.Add(row);
				}
				row.CachedTransform.SetParent(CachedTransform, false);
				row.CachedTransform.localPosition = new Vector3(0f, -i * height, 0f);
				row.gameObject.SetActive(true);
			}
		}
	}
}
