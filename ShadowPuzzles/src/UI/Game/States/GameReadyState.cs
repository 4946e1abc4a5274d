/*
 * Waits for the player's move. It listens to both navigators and, unless the controller was
 * started with an auto-step flag, enables the pause, picture and bonus controls and turns on the
 * subclass's navigator. A finished move updates the model and goes to the summary state. A bonus
 * click either runs the bonus or opens the purchase state.
 */
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.Game.Commands;

namespace ShadowPuzzles.UI.Game.States
{
    internal abstract class GameReadyState : GameState
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Controller.Args[0], when present, must be a bool; true runs GameAutoStepCommand and
            // leaves the other controls disabled as GameState left them.
            bool autoStep = Controller.Args.Length > 0 && (bool) Controller.Args[0];
            Controller.FingerNavigator.PuzzlesPositionsChanged += OnPlayerMakeStep;
            Controller.CrouseNavigator.PuzzlesPositionsChanged += OnPlayerMakeStep;
            if (autoStep)
            {
                Controller.StateMachine.Execute<GameAutoStepCommand>();
            }
            else
            {
                Controller.BonusesPanel.Interactable = true;
                View.BtnPause.interactable = true;
                View.BtnPause.onClick.AddListener(OnPauseClick);
                View.BtnShowMozaik.onClick.AddListener(OnShowMozaikPictureClick);
                
                TurnOnNavigator();
                Controller.BonusesPanel.ClickedGameBonus += OnGameBonusClick;
                if (AppConfig.Tutorial.IsTutorialLevel(Model.LevelNumber))
                {
                    Controller.StateMachine.Execute(Strategy.TutorialCommand);
                }
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // All handlers are removed even when the auto-step branch never added them; removing a
            // handler that is not attached does nothing.
            View.BtnPause.onClick.RemoveListener(OnPauseClick);
            View.BtnShowMozaik.onClick.RemoveListener(OnShowMozaikPictureClick);
            Controller.FingerNavigator.PuzzlesPositionsChanged -= OnPlayerMakeStep;
            Controller.CrouseNavigator.PuzzlesPositionsChanged -= OnPlayerMakeStep;
            Controller.BonusesPanel.ClickedGameBonus -= OnGameBonusClick;
        }

        protected abstract void TurnOnNavigator();

        private void OnPlayerMakeStep()
        {
            Model.MakeStep();
            Model.SetChanged();
            // Both navigators are turned off so no further move is taken before the summary state
            // decides what follows.
            Controller.FingerNavigator.TurnOn(false);
            Controller.CrouseNavigator.TurnOn(false);
            Controller.StateMachine.ApplyState(Strategy.SummaryState, true);
        }

        private void OnPauseClick()
        {
            SyroLio.Core.MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            SyroLio.UI.UIManager.OpenPopUp<PopUps.GamePausedPopUpController>(Controller);
        }

        private void OnGameBonusClick(GameBonusType bonus, UnityEngine.Transform button)
        {
            if (AppModel.Instance.Player.GameBonuses[bonus] > 0)
            {
                Controller.StateMachine.ApplyState<GameRunGameBonusState>(bonus);
            }
            else
            {
                // The clicked button's Transform is passed on so the purchase panel can be placed
                // at it.
                Controller.StateMachine.ApplyState<GameBuyAditionalBonusesState>(bonus, button);
            }
        }
        
        private void OnShowMozaikPictureClick()
        {
            // In a Mozaik game GameRunGameBonusState does not deduct a ShowPicture bonus for this
            // use.
            Controller.StateMachine.ApplyState<GameRunGameBonusState>(GameBonusType.ShowPicture);
        }
    }
}
