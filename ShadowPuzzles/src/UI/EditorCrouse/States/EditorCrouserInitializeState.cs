/*
 * Sets up the crouse editor scene on entry and then passes control on. It resets the field and
 * fills every cell with a background pit. It then takes the app's current level if it is a crouser
 * level, or makes a 4 by 4 level needing 10 steps, and initialises the navigator and view from
 * that model. A level with elements is rebuilt as saved, while an empty one first has its layout
 * generated.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.UI;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    class EditorCrouserInitializeState : EditorCrouseState
    {
        public EditorCrouserInitializeState()
        {

        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            FieldController.Instance.ReInitField(false);
            AppModel.Instance.CurrentGameType = GameType.Crouser;
            CreateField();
            CreateModel();
            Controller.CrouseNavigator.InitializeCrouser(Model.Crouser, false);
            View.Model = Model;
            Model.SetChanged();
            GoToTheNextState();
        }

        private void CreateField()
        {
            for (int x = 0; x < FieldController.Instance.Width; x++)
            {
                for (int y = 0; y < FieldController.Instance.Height; y++)
                {
                    var item = PrefabFactory.CreateInstance<CrousePitForPuzzleElement>();
                    item.CachedTransform.SetParent(View.TrnsfBackgroundElements, false);
                    // Pits are placed by world position from the field's cell mapping and cover
                    // the whole field, not only the level's cells.
                    item.CachedTransform.position = FieldController.Instance.GetPosForElement(new PositionInField(x, y));
                }
            }
        }

        private void CreateModel()
        {
            // A level of another type counts as no level.
            if (AppModel.Instance.CurrentLevel is CrouserLevelInfo)
            {
                Controller.Model = AppModel.Instance.CurrentLevel as CrouserLevelInfo;
            }
            else
            {
                // The new level becomes the app's current level, so GoToTheNextState sees it and,
                // since it has no elements yet, generates a layout.
                Controller.Model = new CrouserLevelInfo(AppModel.Instance.LevelNumberInLocation);
                Model.Height = 4;
                Model.Width = 4;
                Model.StepsToResolve = 10;
                AppModel.Instance.CurrentLevel = Model;
                AppModel.Instance.SetChanged();
            }
        }

        private void GoToTheNextState()
        {
            if (AppModel.Instance.CurrentLevel != null && AppModel.Instance.CurrentLevel.LstPuzzleElements.Count > 0)
            {
                Controller.StateMachine.ApplyState<EditorCrouseBuildFieldState>();
            }
            else
            {
                Controller.StateMachine.ApplyState<EditorCrouseCreateLevelInfoState>();
            }
        }
    }
}
