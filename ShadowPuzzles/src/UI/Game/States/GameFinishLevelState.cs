/*
 * Ends a level after the game-over popup: it updates the win or loss counters, may show an advert,
 * then loads the scene chosen by the FinishAction passed in. A lost level costs a life and counts
 * toward an interstitial. A completed one counts toward a promo video, which is skipped on the
 * final level. The success and failure handlers of each advert both lead to FinishGame, and when
 * no advert is ready the failure handler is called directly, so the scene change follows in every
 * branch.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.AdMobe;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.Map;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.States
{
    internal sealed class GameFinishLevelState : GameState
    {
        public enum FinishAction
        {
            Exit,
            Restart,
            LoadNext,
        }
        
        private FinishAction _finishAction;
        private int _nextLevel;

        private bool IsLastLevel
        {
            // True on the last level index, for example 59 when LevelInGame is 60.
            get { return Model.LevelNumber == AppConfig.Map.LevelInGame - 1; }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            MonoLog.Log(MonoLogChannel.Advertising, "GameFinishLevelState OnStart");
            // args[1], the level to load for LoadNext, is optional and defaults to 0.
            _finishAction = (FinishAction)(int)args[0];
            _nextLevel = args.Length > 1 ? (int)args[1] : 0;
            // IsLevelComplete is set by GameOverState from the game-over reason.
            if (!Model.IsLevelComplete)
            {
                AppModel.Instance.Player.Lives--;
                AppModel.Instance.LoosingLevelsCount++;
                AppModel.Instance.SetChanged();
                // An interstitial is tried once the loss count reaches the configured threshold
                // and ads are not removed. With a threshold of 3, the third loss in a row without
                // an advert shown is the first to try.
                if (!AppModel.Instance.RemoveAds &&
                    AppModel.Instance.LoosingLevelsCount >= AppConfig.Chartboost.GameOverStepForShowInterstitial)
                {
                    ShowAdvertising();
                }
                else
                {
                    FinishGame();
                }
            }
            else
            {
                AppModel.Instance.CompleteLevelCount++;
                AppModel.Instance.SetChanged();
                // Same pattern for completions, except that the last level never triggers the
                // video.
                if (!IsLastLevel && !AppModel.Instance.RemoveAds &&
                    AppModel.Instance.CompleteLevelCount >= AppConfig.Chartboost.GameCompleteStepForShowVideo)
                {
                    ShowPromoVideo();
                }
                else
                {
                    FinishGame();
                }
            }
        }

        private void FinishGame()
        {
            // A player with no lives left goes to the map whatever action was asked for; any
            // action other than Exit or Restart loads the map with _nextLevel.
            if (_finishAction == FinishAction.Exit || Model.Player.Lives <= 0)
            {
                ExitFromGame();
            }
            else if (_finishAction == FinishAction.Restart)
            {
                RestartLevel();
            }
            else
            {
                LoadNextLevel();
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
        }
        
        private void ShowAdvertising()
        {
            MonoLog.Log(MonoLogChannel.Advertising, "ShowAdvertising");
            // AdMob is tried first, then a cached Chartboost interstitial; with neither ready the
            // failure handler runs so the level still finishes.
            if (AdMobeAdapter.IsInterstitialAdReady())
            {
                ShowAdMobeAdvertising();
            }
            else if (ChartboostAdapter.hasCachedInterstitial(AppConfig.Chartboost.CachedLocation))
            {
                ShowChartboostAdvertising();
            }
            else
            {
                OnInterstialShowFault(null);
            }
        }
        
        private void ShowChartboostAdvertising()
        {
            MonoLog.Log(MonoLogChannel.Advertising, "Try execute ShowChartBoostAdvertisingCommand");
            Controller.StateMachine.Execute<ShowChartBoostAdvertisingCommand>(
                AdvertisingType.Interstial, AppConfig.Chartboost.CachedLocation)
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnInterstialShowSuccess, OnInterstialShowFault));
        }
        
        private void ShowAdMobeAdvertising()
        {
            MonoLog.Log(MonoLogChannel.Advertising, "Try execute ShowAdMobeAdvertisingCommand");
            Controller.StateMachine.Execute<ShowAdMobeAdvertisingCommand>(true, AppConfig.AdMobe.InterstialUnitId)
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnInterstialShowSuccess, OnInterstialShowFault));
        }

        /// <summary>
        /// Only Chartboost is tried here, at the same cached location used for the interstitial.
        /// </summary>
        private void ShowPromoVideo()
        {
            if (ChartboostAdapter.hasCachedInterstitial(AppConfig.Chartboost.CachedLocation))
            {
                Controller.StateMachine.Execute<ShowChartBoostAdvertisingCommand>(
                    AdvertisingType.Interstial, AppConfig.Chartboost.CachedLocation)
                    .AsyncToken.AddResponder(new Responder<StateCommand>(OnVideoShowSuccess, OnVideoShowFault));
            }
            else
            {
                OnVideoShowFault(null);
            }
        }
        
        /// <summary>
        /// Only a shown interstitial resets the loss counter; OnInterstialShowFault leaves it, so
        /// the next loss tries again.
        /// </summary>
        private void OnInterstialShowSuccess(StateCommand command)
        {
            AppModel.Instance.LoosingLevelsCount = 0;
            AppModel.Instance.SetChanged();
            AfterAdvertisingAction();
        }
        
        private void OnInterstialShowFault(StateCommand command)
        {
            AfterAdvertisingAction();
        }
        
        /// <summary>
        /// Likewise, only a shown video resets the completion counter.
        /// </summary>
        private void OnVideoShowSuccess(StateCommand command)
        {
            AppModel.Instance.CompleteLevelCount = 0;
            AppModel.Instance.SetChanged();
            AfterAdvertisingAction();
        }
        
        private void OnVideoShowFault(StateCommand command)
        {
            AfterAdvertisingAction();
        }

        /// <summary>
        /// Shared end of every advert attempt, successful or not.
        /// </summary>
        private void AfterAdvertisingAction()
        {
            MonoLog.Log(MonoLogChannel.Advertising, "AfterAdvertisingAction");
            MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Game);
            FinishGame();
        }

        private void RestartLevel()
        {
            Controller.LoadScene<GameSceneController>();
        }

        public void ExitFromGame()
        {
            Controller.LoadScene<MapSceneController>();
        }

        private void LoadNextLevel()
        {
            Controller.LoadScene<MapSceneController>(_nextLevel);
        }
    }
}
