/*
 * Runs the scene that edits a level's troubles. It works on a clone of the current level, so the
 * list and the creators change only the copy. Its buttons open the trouble-type pop-up with that
 * clone, or save and return to the editor scene for the current game type. Button listeners are
 * added in OnStart and removed in OnReleaseResources.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Triggers;
using ShadowPuzzles.UI.EditorAddLevelTroubles.CreateNewTrouble;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.EditorMozaik;
using ShadowPuzzles.UI.EditorPipe;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles
{
	[WaitForAppReadyTrigger]
	[UISceneName("TroublesEditor")]
	public sealed class EditorLevelTroublesSceneController : UIShadowPuzzlesSceneController
	{
		#region Fields

		[SerializeField]
		internal EditorTroubleView View;

		#endregion




		public LevelInfo Model { get; set; }

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			// Cloning keeps the app model's level untouched until SaveLevel copies the troubles
			// back.
			Model = AppModel.Instance.CurrentLevel.Clone() as LevelInfo;

			View.TroubleList.Model = Model;

			View.BtnToEditor.onClick.AddListener(OnGoToEditorClick);
			View.BtnAddNewTrouble.onClick.AddListener(OnAddNewTroubleClick);

		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.BtnToEditor.onClick.RemoveListener(OnGoToEditorClick);
			View.BtnAddNewTrouble.onClick.RemoveListener(OnAddNewTroubleClick);
		}



		private void SaveLevel()
		{
			// Copies only when the clone is marked unsolved. In this code, adding or deleting a
			// trouble sets that flag to false.
			if (!Model.IsLevelHaveSolution)
			{
				AppModel.Instance.CurrentLevel.LstTroubles.Clear();
				// Refills the existing list instead of replacing it, so anything holding the
				// current level's list sees the new troubles.
				AppModel.Instance.CurrentLevel.LstTroubles.AddRange(Model.LstTroubles.ToArray());

				AppModel.Instance.CurrentLevel.IsLevelHaveSolution = false;

				AppModel.Instance.SetChanged();
			}
		}

		#region BtnClicks

		private void OnGoToEditorClick()
		{
			SaveLevel();

			// Other game types load no scene, so the button then only saves.
			if (AppModel.Instance.CurrentGameType == GameType.Crouser)
			{
				LoadScene<EditorCrouseSceneController>();
			}
			else if (AppModel.Instance.CurrentGameType == GameType.Pipe)
			{
				LoadScene<EditorPipeSceneController>();
			}
			else if (AppModel.Instance.CurrentGameType == GameType.Mozaik)
			{
				LoadScene<EditorMozaikSceneController>();
			}
		}

		private void OnAddNewTroubleClick()
		{
			// The clone becomes args[0], which the pop-up stores as Info and hands to the creator
			// it opens.
			UIManager.OpenPopUp<TroublesListPopUpController>(Model);
		}

		#endregion

	}
}
