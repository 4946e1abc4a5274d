/*
 * Prepares the map scene and picks which state follows. OnStart caches a Chartboost interstitial,
 * binds the shared AppModel to controller and view, and starts menu music. It takes the starting
 * level from args[0] or the last unlocked level, scrolls the map and places the fairy there, then
 * shows or hides the store badge. If the player has no Facebook account and has not yet seen the
 * connect prompt, that prompt opens first, and its close handler either reloads the scene or
 * continues. Otherwise ToTheNextState runs straight away, choosing the next state from the values
 * OnStart saved.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.PopUps;

namespace ShadowPuzzles.UI.Map.States
{
    internal sealed class MapSceneInitializeState : MapSceneState
    {
        #region private variables
        private int _startLevelIndex;

        private int _lastUnlockedLevel;

        private object[] _args;

        private bool _isTimeToGameEndAnim;
        #endregion

        #region public methods
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            ChartboostAdapter.cacheInterstitial(AppConfig.Chartboost.CachedLocation);
            Controller.Model = AppModel.Instance;
            View.Model = Model;

            MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Menu, true);
            _args = args;
            _lastUnlockedLevel = Model.LastUnlockedLevel;          
            // args[0], when present, is a level index.
            _startLevelIndex = args.Length > 0 ? (int)args[0] : _lastUnlockedLevel;
            _isTimeToGameEndAnim = _startLevelIndex == Model.Player.Statistic.Levels.Count - 1 && !Model.Player.Statistic.IsGameFinishAnimPlayed && Model.Player.Statistic.Levels[_startLevelIndex].Score > 0;
            // Arriving with a level argument that is the last unlocked level, but not the final
            // one, starts the map one level back so the fairy can fly forward. Example: with 10
            // levels, last unlocked 4 and args[0] = 4, runScrollLevel is 3. Without args it is 4.
            int runScrollLevel = _startLevelIndex == _lastUnlockedLevel && _lastUnlockedLevel != Model.Player.Statistic.Levels.Count - 1 && args.Length > 0 ? Math.Max(_startLevelIndex - 1, 0) : _lastUnlockedLevel;
            MapScroll.RunController(Model.Player.Statistic, runScrollLevel);
            View.Fairy.SetPosition(MapScroll.GetFairyPosForLevel(runScrollLevel));
            View.Fairy.ApplyState(animationsyur.EFairyState.Point);
            View.Fairy.SetCostume(Model.FairySkin);
            CheckStorageMessage();
            Controller.CoinsWithLives.Model = Model;
            // The connect prompt appears once, because its close sets
            // IsStartConnectToFacebookShowed. A successful login reloads the map scene instead of
            // continuing this flow.
            if (Model.FacebookPlayer == null && !Model.IsStartConnectToFacebookShowed)
            {
                UIManager.OpenPopUp<FacebookNeedLoginPopUpController>().Closed += popUp =>
                {
                    Model.IsStartConnectToFacebookShowed = true;
                    Model.SetChanged();
                    if (Model.FacebookPlayer != null)
                        Controller.LoadScene<MapSceneController>();
                    else
                        ToTheNextState();
                };
            }
            else
                ToTheNextState();
        }

        /// <summary>
        /// Must run after OnStart has stored _args, _startLevelIndex and _lastUnlockedLevel. The
        /// same condition used for runScrollLevel sends the fairy forward through
        /// MapSceneShowOpeningNextLevelState. The game-end case goes to the ready state with no
        /// args, and every other case passes the original args on.
        /// </summary>
        private void ToTheNextState()
        {
            if (_isTimeToGameEndAnim)
            {
                Controller.StateMachine.ApplyState<MapSceneReadyState>();
            }
            else
                if (_startLevelIndex == _lastUnlockedLevel && _args.Length > 0 && _startLevelIndex != Model.Player.Statistic.Levels.Count - 1)
                {
                    Controller.StateMachine.ApplyState<MapSceneShowOpeningNextLevelState>(_startLevelIndex);
                }
                else
                {
                    Controller.StateMachine.ApplyState<MapSceneReadyState>(_args);
                }
        }

        private void CheckStorageMessage()
        {
            // The store badge shows and pulses while any unlocked fairy costume is in the reported
            // list. The two looping tweens grow it to 1.6 and back.
            bool needShowMessage = Model.LstOfReportedUnlockedFairyCostumes.Count > 0;
            if (needShowMessage)
            {
                View.ImgStoreMessage.gameObject.SetActive(true);
                View.ImgStoreMessage.gameObject.ScaleTo(new UnityEngine.Vector3(1.6f, 1.6f, 1f), 1f, 4, iTween.EaseType.easeInExpo, LoopType.loop);
                View.ImgStoreMessage.gameObject.ScaleTo(UnityEngine.Vector3.one, 1f, 6, iTween.EaseType.easeOutExpo, LoopType.loop);
            }
            else
                View.ImgStoreMessage.gameObject.SetActive(false);
        }

        #endregion
    }
}
