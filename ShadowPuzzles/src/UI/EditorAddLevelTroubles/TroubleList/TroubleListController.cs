/*
 * Shows a level's troubles in an MGList, with one TroubleListItem per trouble. It serves as the
 * list's data source once OnStart binds it. Each model change sorts the troubles and rebuilds the
 * list. Clicking delete on a row removes that trouble from the level and marks the level unsolved.
 */
using System.Linq;
using SyroLio.UI;
using SyroLio.UI.Controls;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleList
{
	public sealed class TroubleListController : MGComponentWithModel<LevelInfo>, MGListController
	{
		private const int kDistanceBetweenElements = 250;

		[SerializeField]
		private MGList _mgList;


		#region Initialize

		protected override void OnStart()
		{
			base.OnStart();

			_mgList.ListController = this;
			_mgList.InvalidateData();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Every row subscribed once when it was created in GetListRow, so all rows are
			// unsubscribed here.
			foreach (var row in _mgList.RowList)
			{
				var item = row as TroubleListItem;
				item.ClickedDelete -= OnDeletItemClick;

			}
		}

		public MGComponent GetListRow(MGList list, int rowIndex)
		{
			TroubleListItem item = (TroubleListItem)list.DequeueRow();
			// Only newly created rows subscribe to ClickedDelete, so recycled rows never gain a
			// second handler.
			if (null == item)
			{
				item = PrefabFactory.CreateInstance<TroubleListItem>();
				item.ClickedDelete += OnDeletItemClick;
			}

			// rowIndex stays below GetListRowCount, so it is a valid index into the level's
			// troubles.
			item.Model = Model.LstTroubles[rowIndex];


			return item;
		}
		#endregion

		public float GetListRowHeight(MGList list)
		{
			return kDistanceBetweenElements;
		}

		public int GetListRowCount()
		{
			return Model.LstTroubles.Count;
		}

		protected override void OnModelChanged(LevelInfo model)
		{
			if (Model.LstTroubles.Count > 0)
			{
				// The first trouble acts as the comparer for the sort; the count check avoids
				// sorting an empty list.
				Model.LstTroubles.Sort(Model.LstTroubles.FirstOrDefault());
			}

			_mgList.InvalidateData();
		}

		private void OnDeletItemClick(TroubleInfo info)
		{
			if (Model.LstTroubles.Contains(info))
			{
				Model.LstTroubles.Remove(info);
				// Marks the level unsolved so the scene's SaveLevel copies the shortened list
				// back.
				Model.IsLevelHaveSolution = false;

				Model.SetChanged();
			}
		}
	}
}
