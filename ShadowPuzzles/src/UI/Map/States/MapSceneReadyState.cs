/*
 * Idle state of the map scene that turns player input into popups. OnStart subscribes to the shop
 * button, the options exit button, level clicks on the map and the statistic upload event, and
 * OnReleaseResources removes the same four handlers. A level click runs a chain of popups: an
 * optional math question, a purchase offer after a wrong answer, and finally the level info popup,
 * which needs lives. Escape and the exit button return to the menu, and a statistic upload reloads
 * the map scene after a short delay.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.FairyStore;
using ShadowPuzzles.UI.Map.PopUps;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using System;
using UnityEngine;

namespace ShadowPuzzles.UI.Map.States
{
    internal sealed class MapSceneReadyState : MapSceneState
    {
        #region public methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            View.BtnToShop.onClick.AddListener(OnShopClicked);
            Controller.Options.ExitButtonClicked += OnExitClicked;
            MapScroll.ClickedLevel += OnLevelClicked;
            MonoSingleton<AppController>.Instance.UploadingPlayerStatistic += OnUploadPlayerStatistic;
            // A level index in args[0] acts like a click on that level, so the popup chain opens
            // as soon as the state starts.
            if (args.Length>0)
            {
                OnLevelClicked(Model.Player.Statistic.Levels[(int)args[0]]);
            }
        }

        #endregion
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.BtnToShop.onClick.RemoveListener(OnShopClicked);
            Controller.Options.ExitButtonClicked -= OnExitClicked;
            MapScroll.ClickedLevel -= OnLevelClicked;
            MonoSingleton<AppController>.Instance.UploadingPlayerStatistic -= OnUploadPlayerStatistic;
        }
        #region private methods
        private void OnShopClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            Controller.LoadScene<FairyStoreSceneController>();
        }
        /// <summary>
        /// Locked levels ignore clicks. A level goes straight to level info if it has no question,
        /// was answered correctly before, or already has a score. A level answered wrongly before
        /// offers a purchase. A level not yet asked shows BeforeMathQuestionPopUpController and
        /// then the question.
        /// </summary>
        private void OnLevelClicked(LevelStatisticInfo level)
        {
            if (!level.IsLevelUnlocked) return;
            QuestionInfo question = AppConfig.Questions.GetQuestionForLevel(level.Number);
            if (question == null || Model.Player.LstOfLevelCorrectAnswers.Contains(level.Number) || level.Score > 0)
                ShowLevelInfoPopUp(level);
            else
                if (Model.Player.LstOfLevelWrongAnswers.Contains(level.Number))
                    UIManager.OpenPopUp<BuyLevelPopUpController>(level.Number, false).Closed += popUp =>
                    {
                        // Only a true result from the purchase popup opens level info. Any other
                        // result leaves the map idle.
                        if ((bool)popUp.Result)
                            ShowLevelInfoPopUp(level);
                    };
            else
            {
                // The fairy is hidden while the pre-question popup is open and shown again before
                // the question popup opens.
                View.Fairy.gameObject.SetActive(false);
                 UIManager.OpenPopUp<BeforeMathQuestionPopUpController>(question).Closed += (popUp) => 
                 {
                     View.Fairy.gameObject.SetActive(true);
                     OpenQuestionPopUp(question, level);
                 };
            }
        }

        /// <summary>
        /// Records the answer on the player, so the next click on this level takes the correct or
        /// the wrong branch in OnLevelClicked. SetChanged follows each record.
        /// </summary>
        private void OpenQuestionPopUp(QuestionInfo question, LevelStatisticInfo level)
        {
            UIManager.OpenPopUp<QuestionPopUpController>(question).Closed += popUp =>
            {
                bool result = (bool)popUp.Result;
                if (result)
                {
                    Model.Player.LstOfLevelCorrectAnswers.Add(level.Number);
                    Model.SetChanged();
                    UIManager.OpenPopUp<CorrectAnswerPopUpController>(level.Number).Closed += correctAnswerPopUp => ShowLevelInfoPopUp(level);
                }
                else
                {
                    Model.Player.LstOfLevelWrongAnswers.Add(level.Number);
                    Model.SetChanged();
                    // After a wrong answer the purchase popup opens with true, and its result is
                    // not handled here. A later click on the level goes through the wrong-answer
                    // branch, which passes false.
                    UIManager.OpenPopUp<BuyLevelPopUpController>(level.Number, true);
                }
            };
        }

        private void ShowLevelInfoPopUp(LevelStatisticInfo level)
        {
            // With no lives, the buy-lives popup opens, and a true result calls this method again
            // to re-check lives. This repeats until the player has lives or declines.
            if (AppModel.Instance.Player.Lives > 0)
                UIManager.OpenPopUp<LevelInfoPopUpController>(level);
            else
                UIManager.OpenPopUp<NeedBuyLivesPopUpController>().Closed += popUp =>
                {
                    if ((bool)popUp.Result)
                        ShowLevelInfoPopUp(level);
                };
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (Input.GetKeyDown(KeyCode.Escape))
                OnExitClicked();
        }

        private void OnExitClicked()
        {
            Controller.LoadScene<MenuSceneController>();
        }

        /// <summary>
        /// Runs when a statistic upload is raised, for example by the Facebook logout popup, and
        /// asks for one scheduled update 0.5 s later.
        /// </summary>
        private void OnUploadPlayerStatistic()
        {
            ScheduleUpdate(0.5f, false);
        }

        /// <summary>
        /// The scheduled update reloads the whole map scene so it rebuilds from the current model.
        /// </summary>
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            Controller.LoadScene<MapSceneController>();
        }

        #endregion
    }
}
