/*
 * Idle state of the editor. While it is active it wires every control and turns each user action
 * into a model change or a state switch. Buttons lead to play, the menu, mixing, the picture
 * picker or the troubles scene, and dragging the empty tile leads to the drag state. A size change
 * rebuilds the default layout, and a new picture rebuilds the board. Step inputs are clamped to
 * the configured range before they are stored. All listeners are removed on release so that
 * re-entering the state does not add them twice.
 */
using SyroLio.UI;
using UnityEngine;
using SyroLio.Core;
using UnityEngine.Assertions;
using UnityEngine.UI;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.EditorAddLevelTroubles;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	
	public class EditorMozaikReadyState : EditorMozaikState
	{
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			View.BtnPlay.onClick.AddListener (OnPlayBtnClick);
			View.BtnMixPuzzles.onClick.AddListener (OnMixBtnClick);
			View.BtnToMenu.onClick.AddListener (OnToMenuClick);
			View.BtnChangePuzzleSprite.onClick.AddListener (OnChangeSpriteClick);
			View.BtnAddTroubles.onClick.AddListener (OnAddTroublesClick);

			View.EmptyElement.Moved += OnDragEmptyElement;
			View.SldrFieldSize.onValueChanged.AddListener (OnFieldSizeChanged);
            View.InptNeedStepForResolve.onEndEdit.AddListener(OnEditStepForResolve);
			Controller.PuzzleSpriteControll.SelectedNewSprite += OnSelectedNewSprite;
			View.InptNeedStepForResolveManualy.onEndEdit.AddListener (OnEditStepForResolveManualy);

		}
			
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			View.BtnPlay.onClick.RemoveListener(OnPlayBtnClick);
			View.BtnMixPuzzles.onClick.RemoveListener(OnMixBtnClick);
			View.BtnToMenu.onClick.RemoveListener (OnToMenuClick);
			View.BtnChangePuzzleSprite.onClick.RemoveListener (OnChangeSpriteClick);
			View.BtnAddTroubles.onClick.RemoveListener (OnAddTroublesClick);

			View.EmptyElement.Moved -= OnDragEmptyElement;
			View.SldrFieldSize.onValueChanged.RemoveListener (OnFieldSizeChanged);
            View.InptNeedStepForResolve.onEndEdit.RemoveListener(OnEditStepForResolve);
			Controller.PuzzleSpriteControll.SelectedNewSprite -= OnSelectedNewSprite;
			View.InptNeedStepForResolveManualy.onEndEdit.RemoveListener (OnEditStepForResolveManualy);
		} 

		private void OnFieldSizeChanged (float value)
		{
			// Truncates the slider value, so only a change of whole size rebuilds; a value of 4.0
			// when the size is already 4 does nothing.
			if((int)value != Model.FieldSize)
			{
				Model.FieldSize = (int)value;
				Model.IsLevelHaveSolution = false;
				RebiuildLevelInfo();
			}
		}

		private void OnToMenuClick ()
		{
			Controller.LoadScene<MenuSceneController> ();
		}

		private void OnPlayBtnClick()
		{	
			AppModel.Instance.SetChanged();
			Controller.LoadScene<GameSceneController>();

		}

		private void OnMixBtnClick()
		{
			Controller.StateMachine.ApplyState<EditorMozaikMixState>();
		}

		private void OnDragEmptyElement(Vector2 pos)
		{
			// Passes the drag position on so the drag state can place the marker from the first
			// event.
			Controller.StateMachine.ApplyState<EditorMozaikMovedEmptyElementState>(pos);
		}

		private void RebiuildLevelInfo()
		{
			Controller.StateMachine.ApplyState<EditorMozaikCreateLevelInfoState>();
		}

		private void OnChangeSpriteClick ()
		{
			Controller.PuzzleSpriteControll.TurnState (true);
		}

		private void OnSelectedNewSprite (string spriteName)
		{
			Model.SpriteName = spriteName;
			RebuildLevel ();
		}

		private void RebuildLevel ()
		{
			Model.SetChanged ();
			Controller.StateMachine.ApplyState<EditorMozaikBuildFieldState>();
		}

		private void OnAddTroublesClick ()
		{
			Controller.LoadScene<EditorLevelTroublesSceneController>();
		}
  
        private void OnEditStepForResolve(string value)
        {
            int result;

            if (int.TryParse(value, out result))
            {
                result = Mathf.Clamp(result, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);
                // Only a real change clears the solution. The model change is raised in either
                // case, so the input shows the clamped value; with a maximum of 100, typing 500
                // shows 100.
                if (result != Controller.Model.StepsToResolve)
                {
                    Controller.Model.IsLevelHaveSolution = false;
                    Controller.Model.StepsToResolve = result;
                }
                Controller.Model.SetChanged();
            }
        }

		private void OnEditStepForResolveManualy(string value)
		{
			int result;

			if (int.TryParse(value, out result))
			{
				result = Mathf.Clamp(result, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);

				// The manual count is stored without touching the solution flag.
				Controller.Model.ManuallyStepsToResolve = result;
				Controller.Model.SetChanged();
			}
		}
	}
}
