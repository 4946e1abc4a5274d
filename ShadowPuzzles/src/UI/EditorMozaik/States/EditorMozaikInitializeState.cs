/*
 * Entry state of the mozaik editor. It marks the game type as mozaik, resets both field
 * controllers and hides the picture picker. It then either edits the current level or creates a
 * new one, and moves on toward building the board.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using SyroLio.Core;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	public sealed class EditorMozaikInitializeState : EditorMozaikState
	{
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			AppModel.Instance.CurrentGameType = GameType.Mozaik;
			MonoSingleton<FieldController>.Instance.ReInitField(false);
			MonoSingleton<MozaikFieldController>.Instance.ReInitField();
			Controller.PuzzleSpriteControll.TurnState(false);
			// An existing Mozaik level with tiles is edited in place; otherwise a new default level
			// is made and stored as the current level.
			if (AppModel.Instance.CurrentLevel is MozaikLevelInfo && AppModel.Instance.CurrentLevel.LstPuzzleElements.Count > 0)
			{
				Controller.Model = AppModel.Instance.CurrentLevel as MozaikLevelInfo;
				View.Model = Model;
				// Raises the change so that the view, which was just given the model, redraws from
				// it.
				Model.SetChanged();
				Controller.StateMachine.ApplyState<EditorMozaikBuildFieldState>();
			}
			else
			{
				CreateDefaultModel();
				View.Model = Model;
				AppModel.Instance.CurrentLevel = Model;
				AppModel.Instance.SetChanged ();
				Model.SetChanged ();
				Controller.StateMachine.ApplyState<EditorMozaikCreateLevelInfoState>();
			}
		}

		private void CreateDefaultModel()
		{
			// A new level takes the current level number in the location; the create-level-info
			// state then fills in its layout.
			Controller.Model = new MozaikLevelInfo(AppModel.Instance.LevelNumberInLocation);
		}
	}
}
