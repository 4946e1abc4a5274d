/*
 * Shown when a level is lost, offering restart or exit through the game controller's state
 * machine. args[0] must be the GameSceneController, and an optional args[1] of true hides the
 * out-of-steps text. Both buttons are disabled while an action runs. They are re-enabled only if a
 * restart is declined in the lives purchase popup.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.PopUps
{
    internal sealed class GameLoseLevelPopUpController : UIAnimPopUpController
    {
        [SerializeField]
        private Button _btnExit;
        [SerializeField]
        private Button _btnRestart;
        [SerializeField]
        private Text _txtLevelNumber;
        [SerializeField]
        private Text _txtOutOfStep;

        private GameSceneController _gameController;

        /// <summary>
        /// Write-only switch for both buttons, used to block repeated taps while an action is in
        /// progress.
        /// </summary>
        private bool InputEnabled
        {
            set
            {
                _btnExit.interactable = value;
                _btnRestart.interactable = value;
            }
        }

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            this.InputEnabled = true;
            this._gameController = args[0] as GameSceneController;
            // The stored number is shown plus one, so a LevelNumber of 0 displays as 1.
            _txtLevelNumber.text = (_gameController.Model.LevelNumber + 1).ToString();
            _btnExit.onClick.AddListener(this.OnLeaveGameClick);
            _btnRestart.onClick.AddListener(this.OnRestartClick);
            // args[1] is read only when present, so callers that pass just the controller keep the
            // text visible.
            if (args.Length > 1 && (bool)args[1])
            {
                _txtOutOfStep.gameObject.SetActive(false);
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnExit.onClick.RemoveAllListeners();
            _btnRestart.onClick.RemoveAllListeners();
        }

        #region Events
        private void OnRestartClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            this.InputEnabled = false;
            //Если еще не все жизни потрачены (на последюю жизнь не набрали еще денег)
            if (AppModel.Instance.Player.Lives > 1)
            {
                _gameController.StateMachine.ApplyState<GameFinishLevelState>(GameFinishLevelState.FinishAction.Restart);
                this.Close();
            }
            else
            {
                // With one life or fewer, the purchase popup decides. A true Result restarts as
                // above, while false re-enables input so the player can choose again. For example,
                // Lives of 1 goes this way, while 2 restarts directly.
                UIManager.OpenPopUp<NeedBuyLivesPopUpController>().Closed += popUp =>
                {
                    if ((bool)popUp.Result)
                    {
                        this._gameController.StateMachine.ApplyState<GameFinishLevelState>(GameFinishLevelState.FinishAction.Restart);
                        this.Close();
                    }
                    else
                    {
                        this.InputEnabled = true;
                    }
                };
            }
        }

        private void OnLeaveGameClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            this.InputEnabled = false;
            this._gameController.StateMachine.ApplyState<GameFinishLevelState>(GameFinishLevelState.FinishAction.Exit);
            this.Close();
        }
        #endregion
    }
}
