/*
 * A pop-up that lists the trouble types allowed for the current game type and opens the matching
 * creator when one is picked. The static constructor builds a map from each trouble type to the
 * creator component type that edits it. OnStart reads the level info from args[0], fetches the
 * allowed types and makes itself the MGList's data source. The list then pulls the row count, row
 * height and rows from this object. Picking a row creates the mapped creator prefab, hands it the
 * level info, places it under a canvas and closes the pop-up.
 */
using System;
using System.Collections.Generic;
using SyroLio.UI;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using SyroLio.UI.Controls;
using ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.Domain.Crouser;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.CreateNewTrouble
{
	internal sealed class TroublesListPopUpController : UIPopUpController, MGListController
	{
		private const int kDistanceBetweenElements = 250;


		/// <summary>
		/// Maps a trouble type to the creator component type used to edit it; a type with no entry
		/// here makes the lookup in OnChoseTroubleType throw KeyNotFoundException.
		/// </summary>
		private static Dictionary<TroubleType, Type> _mappingTroubleTypeToTroubleCreator;

		[SerializeField]
		private MGList _mgList;

		private List<TroubleType> _lstTroublesForGameType;


		public LevelInfo Info { get; private set; }

		static TroublesListPopUpController()
		{
			_mappingTroubleTypeToTroubleCreator = new Dictionary<TroubleType, Type>();

			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Freeze_Elements, typeof(CreatorFreezeTroubleController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Swap_Elements, typeof(CreatorSwapTroubleController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Move_Element_Outside_Field, typeof(CreatorMoveOutsideFieldTroubleController));

			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Blow_Shadow, typeof(CreatorBlowShadowController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Change_Crouser_Rotate_Power_To_180, typeof(CreatorChangeCrouserRotatePowerController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Change_Crouser_Rotate_Side, typeof(CreatorChangeCrouserRotateSideController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Change_Crouser_Type, typeof(CreatorChangeCrouserTypeController));
			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Change_Position_Of_Pipe_End, typeof(CreatorChangePipeEndPosController));

			_mappingTroubleTypeToTroubleCreator.Add(TroubleType.Change_Empty_Element, typeof(CreatorChangeEmptyElemetTypeController));
			
		}

		public override void OnStart(object[] args)
		{
			base.OnStart(args);

			// Expects a LevelInfo as the first argument; anything else becomes null through the
			// as-cast and is passed on to the creator in that state.
			Info = args[0] as LevelInfo;

			_lstTroublesForGameType = AppConfig.Troubles.GetTroublesForGameType(AppModel.Instance.CurrentGameType);
			// The list must have its controller before InvalidateData, because rebuilding asks
			// this object for the count, height and rows.
			_mgList.ListController = this;
			_mgList.InvalidateData();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Each row was subscribed once when GetListRow created it, so every row is
			// unsubscribed here, including rows that were recycled.
			foreach (var row in _mgList.RowList)
			{
				var item = row as TroubleListPopUpItem;

				item.Clicked -= OnChoseTroubleType;
			}

		}

		public MGComponent GetListRow(MGList list, int rowIndex)
		{
			TroubleListPopUpItem item = (TroubleListPopUpItem)list.DequeueRow();
			// A null from DequeueRow means no recycled row is available. Only new rows subscribe
			// to Clicked, so a reused row keeps one handler instead of gaining another.
			if (null == item)
			{
				item = PrefabFactory.CreateInstance<TroubleListPopUpItem>();
				item.Clicked += OnChoseTroubleType;
			}

			// rowIndex is below GetListRowCount, so it indexes the list fetched in OnStart.
			item.TroubleType = _lstTroublesForGameType[rowIndex];


			return item;
		}

		public float GetListRowHeight(MGList list)
		{
			// Every row gets the same fixed height of 250.
			return kDistanceBetweenElements;
		}

		public int GetListRowCount()
		{
			return _lstTroublesForGameType.Count;
		}

		private void OnChoseTroubleType(TroubleType type)
		{

			// Instantiates the creator prefab for the chosen type. That component must implement
			// ITroubleCreatorController, or the cast below yields null.
			var creator = PrefabFactory.CreateInstance(_mappingTroubleTypeToTroubleCreator[type]);

			(creator as ITroubleCreatorController).SetInfo(Info);
			// Parents the creator to the second element of the found canvas array; with fewer than
			// two canvases this indexing throws. Passing false keeps the prefab's local layout
			// instead of its world position.
			creator.gameObject.transform.SetParent(GameObject.FindObjectsOfType<Canvas>()[1].transform, false);

			Close();
		}
	}
}
