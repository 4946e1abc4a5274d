/*
 * Handles the end of a round for the reason passed in args[0]. It records whether the level was
 * won, raises GameFinished and plays the win or loss animations. One second later it opens the
 * matching popup with its jingle. NotEnoughtSteps shows an error text instead and schedules no
 * popup. The pause button is re-enabled here because the base state turns it off.
 */
using System.Collections.Generic;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.States
{
    internal abstract class GameOverState : GameState
    {
        private const float kPauseBetweenShowingPopUp = 1F;

        public enum GameOverReason
        {
            Win,
            Lose,
            NotEnoughtSteps
        }

        private static Dictionary<GameOverReason, string> _mappingGameOverReasonToMessage;

        static GameOverState()
        {
            _mappingGameOverReasonToMessage = new Dictionary<GameOverReason, string>();
            _mappingGameOverReasonToMessage.Add(GameOverReason.Lose, "YOU LOSE!!!");
            _mappingGameOverReasonToMessage.Add(GameOverReason.Win, "YOU WIN!!!");
            _mappingGameOverReasonToMessage.Add(GameOverReason.NotEnoughtSteps, "Not enought solving step");
        }

        protected GameOverReason Reason { get; private set; }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            Reason = (GameOverReason) (int) args[0];
            // GameFinishLevelState reads IsLevelComplete later to choose between taking a life and
            // counting a completion.
            Model.IsLevelComplete = Reason == GameOverReason.Win;
            View.BtnPause.interactable = true;
            View.BtnPause.onClick.AddListener(OnPauseClick);
            ActionUtils.SafeInvoke(Controller.GameFinished, Reason == GameOverReason.Win);

            if (Reason == GameOverReason.Win || Reason == GameOverReason.Lose)
            {
                ScheduleUpdate(kPauseBetweenShowingPopUp, false);
                // The fairy and the demon take opposite moods: on a win the fairy celebrates and
                // the demon is sad, and the reverse on a loss.
                Controller.Fairy.ApplyState(Reason == GameOverReason.Win ? animationsyur.EFairyState.Celebration : animationsyur.EFairyState.GetSad, true, 1f);
                Controller.Demon.ApplyState(Reason == GameOverReason.Win ? animationsyur.EShadowState.GetSad : animationsyur.EShadowState.Celebration, true, 1f);
            }
            else
            {
                View.TxtGameOverState.text = "Level solving error - check level in editor";
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.BtnPause.onClick.RemoveListener(OnPauseClick);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            MonoSingleton<SoundManager>.Instance.StopMusic();

            // Only Win and Lose schedule this update, so the else branch handles a win.
            if (Reason == GameOverReason.Lose)
            {
                SyroLio.UI.UIManager.OpenPopUp<GameLoseLevelPopUpController>(Controller);
                MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.LevelFailed, false);
            }
            else
            {
                // Controller is passed because LevelCompletePopUpController reads args[0] as the
                // GameSceneController.
                SyroLio.UI.UIManager.OpenPopUp<LevelCompletePopUpController>(Controller);
                MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.LevelCompleted, false);
            }
            // Game music is queued to follow the jingle.
            MonoSingleton<SoundManager>.Instance.AddNextMusicTheme(MusicTheme.Game);
        }

        private void OnPauseClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            SyroLio.UI.UIManager.OpenPopUp<GamePausedPopUpController>(Controller);
        }
    }
}
