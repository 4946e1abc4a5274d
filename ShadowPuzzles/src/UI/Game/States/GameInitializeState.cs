/*
 * Sets up a new round of play for level type T. It builds the GameModel from the current level,
 * resets the views and both fields, and lets the subclass create the field elements. It also
 * requests adverts so they can be ready when the level ends. When the player has no lives, play
 * continues only if the buy-lives popup reports true; otherwise the map is loaded. After
 * TimeForNextState seconds it moves to the strategy's summary state.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.AdMobe;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using ShadowPuzzles.UI.Game.Trouble.States;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.States
{
    internal abstract class GameInitializeState<T> : GameState where T : LevelInfo
    {
        protected T LevelInfo;

        /// <summary>
        /// Delay before the summary state; subclasses may override it.
        /// </summary>
        protected virtual float TimeForNextState
        {
            get { return 0F; }
        }

        protected sealed override void OnStart(object[] args)
        {
            base.OnStart(args);
            MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Game);
            // The model must exist before the steps below, which read Model.CurrentLevel and the
            // view's Model.
            InitializeModel();
            Controller.FingerNavigator.gameObject.SetActive(false);
            Controller.CrouseNavigator.gameObject.SetActive(false);
            View.MozaikDecoration.gameObject.SetActive(false);
            View.MozaikFullImage.gameObject.SetActive(false);
            View.BtnShowMozaik.gameObject.SetActive(false);
            View.ObjHowUseBonus.gameObject.SetActive(false);
            MonoSingleton<FieldController>.Instance.ReInitField(true);
            MonoSingleton<MozaikFieldController>.Instance.ReInitField();
            CreateFieldElements();
            View.TroubleController.StateMachine.ApplyState<GameCheckTroublesState>();
            // The demon is shown only for levels with troubles.
            Controller.Demon.gameObject.SetActive(Model.CurrentLevel.LstTroubles.Count > 0);
            Controller.Fairy.SetCostume(AppModel.Instance.FairySkin);
            Controller.Fairy.ApplyState(animationsyur.EFairyState.Idle, false, 1f);
            Controller.Demon.ApplyState(animationsyur.EShadowState.Idle, false, 1f);

            ChartboostAdapter.cacheInterstitial(AppConfig.Chartboost.CachedLocation);
            AdMobeAdapter.requestInterstital(AppConfig.AdMobe.InterstialUnitId);
            if (AppModel.Instance.Player.Lives == 0)
            {
                UIManager.OpenPopUp<NeedBuyLivesPopUpController>().Closed += popUp =>
                {
                    if ((bool) popUp.Result)
                    {
                        ScheduleUpdate(TimeForNextState, false);
                    }
                    else
                    {
                        Controller.LoadScene<MapSceneController>();
                    }
                };
            }
            else
            {
                ScheduleUpdate(TimeForNextState, false);
            }
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // Passes false, whereas a player step in GameReadyState passes true.
            Controller.StateMachine.ApplyState(Strategy.SummaryState, false);
        }

        protected abstract void CreateFieldElements();

        private void InitializeModel()
        {
            // The cast yields null if Clone does not return a T.
            LevelInfo = AppModel.Instance.CurrentLevel.Clone() as T;
            Controller.Model = new GameModel(LevelInfo);
            View.Model = Model;
            Controller.BonusesPanel.Model = AppModel.Instance;
        }
    }
}
