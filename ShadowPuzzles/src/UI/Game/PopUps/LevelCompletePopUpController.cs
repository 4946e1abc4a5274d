/*
 * Shows the result screen after a won level. It computes the score and star count from the steps
 * left and records a better result in the level statistic. It also unlocks the following level,
 * then counts the score label up on a 0.1 s scheduled update while the star icons scale in one
 * after another. OnStart runs these steps in a fixed order because the score and star count must
 * be known before the views are filled in. The two buttons either hand control to
 * GameFinishLevelState to load the next level or start a Facebook post. OnReleaseResources stops
 * the tweens and removes the button listeners.
 */
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.Domain;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using Sources.ShadowPuzzles.Domain;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Game.Commands.BonusCommands;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.Map;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.PopUps
{
    internal sealed class LevelCompletePopUpController : UIAnimPopUpController
    {
        /// <summary>
        /// Total length in seconds of the score count-up; the star pop-in is spread over the same
        /// span, one third per star.
        /// </summary>
        private const float kShowScoreAnim = 2f;
        /// <summary>
        /// Interval between score label updates; with kShowScoreAnim this gives 2 / 0.1 = 20
        /// updates.
        /// </summary>
        private const float kSheduleUpdateAnimTime = 0.1f;
        private const string kTextScore = "Score: {0}";
        private const string kTextBestScore = "Best score: {0}";

        /// <summary>
        /// Minimum fraction of StepsLeft over StepsToResolve for each star count, added from the
        /// highest threshold down so GetStars can stop at the first one reached.
        /// </summary>
        private static Dictionary<float, int> _mappingPercentToStars;
        /// <summary>
        /// Per game type, index 0 is the sprite of an earned star and index 1 of an unearned one;
        /// only Crouser, Pipe and Mozaik have entries.
        /// </summary>
        private static Dictionary<GameType, string[]> _mappingGameTypeToStarSpriteName;

        [SerializeField]
        private Text _txtScore;

        [SerializeField]
        private Text _txtBestScore;

        [SerializeField]
        private Text _txtLevelNumber;

        [SerializeField]
        private List<ExtendedImage> _lstStars;

        [SerializeField]
        private Button _btnToNextLevel;

        [SerializeField]
        private Button _btnFacebookPost;

        private GameSceneController _gameController;
        /// <summary>
        /// Amount added to the shown score on each update, truncated to int when applied.
        /// </summary>
        private float _scoreAddAnimValue;
        /// <summary>
        /// Starts as the stored best score and rises with the counted score once it passes it, so
        /// the best label never shows less than the old record.
        /// </summary>
        private int _bestScoreCurrentValueForView;
        private int _scoreCurrentValueForView;
        private int _currentStars;
        private int _currentScore;

        static LevelCompletePopUpController()
        {
            _mappingPercentToStars = new Dictionary<float, int>();
            _mappingPercentToStars.Add(0.2F, 3);
            _mappingPercentToStars.Add(0.12F, 2);
            _mappingPercentToStars.Add(0F, 1);

            _mappingGameTypeToStarSpriteName = new Dictionary<GameType, string[]>();
            _mappingGameTypeToStarSpriteName.Add(GameType.Crouser, new string[] {CompletePopUpGemsAtlas.IconGem_ON, CompletePopUpGemsAtlas.IconGem_OFF});
            _mappingGameTypeToStarSpriteName.Add(GameType.Pipe, new string[] {CompletePopUpGemsAtlas.IconGem_ON, CompletePopUpGemsAtlas.IconGem_OFF});
            _mappingGameTypeToStarSpriteName.Add(GameType.Mozaik, new string[] {CompletePopUpGemsAtlas.IconGem_ON, CompletePopUpGemsAtlas.IconGem_OFF});
        }

        private GameModel Model
        {
            get { return _gameController.Model; }
        }

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            MonoLog.Log(MonoLogChannel.Test, "Show level complete popUp");
            // args[0] must be the GameSceneController, because Model and the next-level click read
            // from it.
            _gameController = args[0] as GameSceneController;
            // LevelNumber is zero-based, so level 0 shows as 1.
            _txtLevelNumber.text = (Model.LevelNumber + 1).ToString();
            // CalculateScore must run before ShowScoreAndStartAnim and ShowStarsAnim, which read
            // _currentScore and _currentStars. SaveResult comes after the statistic and unlock
            // changes so they are flagged as changed.
            CalculateScore();
            OpenNextLevel();
            SaveResult();
            ShowScoreAndStartAnim();
            ShowStarsAnim();
            _btnToNextLevel.onClick.AddListener(OnNextLevelClick);
            _btnFacebookPost.onClick.AddListener(OnFacebookPostClick); 
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            iTween.Stop(gameObject);
            _lstStars.ForEach(star => iTween.Stop(star.gameObject));
            _btnToNextLevel.onClick.RemoveListener(OnNextLevelClick);
            _btnFacebookPost.onClick.RemoveListener(OnFacebookPostClick);
        }

        /// <summary>
        /// Reads the old best before anything is written, then overwrites score and stars only on a
        /// strictly higher score; an equal score keeps the stored stars even if more were earned
        /// this time.
        /// </summary>
        private void CalculateScore()
        {
            _bestScoreCurrentValueForView = Model.LevelStatistic.Score;
            _currentScore = GetCurrentScore();
            _currentStars = GetStars();

            if (_bestScoreCurrentValueForView < _currentScore)
            {
                Model.LevelStatistic.Score = _currentScore;
                Model.LevelStatistic.LevelStars = _currentStars;
            }
        }

        private void SaveResult()
        {
            AppModel.Instance.NeedSaveFacebookData = true;
            AppModel.Instance.SetChanged();
        }

        /// <summary>
        /// Unlocks the following level only when it exists (index below LevelInGame) and lies
        /// beyond the last unlocked one, so replaying an earlier level unlocks nothing. When that
        /// level is the first of its episode, the episode's fairy costume is added to
        /// LstOfReportedUnlockedFairyCostumes.
        /// </summary>
        private void OpenNextLevel()
        {
            int nextLevelNumber = Model.LevelNumber + 1;

            if (nextLevelNumber < AppConfig.Map.LevelInGame &&
                nextLevelNumber > AppModel.Instance.LastUnlockedLevel)
            {
                 Model.Player.Statistic.IsLastOpenLevelAnimPlayed = false;
                 Model.Player.Statistic.Levels[nextLevelNumber].IsLevelUnlocked = true;
                 Model.Player.Statistic.LastUnlockedLevel = nextLevelNumber;
                 ShadowPuzzles.Domain.EpisodeType nextEpisode = AppConfig.Map.GetEpisodeByLevel(nextLevelNumber);
                 FairyCostume episodeFairy = AppConfig.Map.GetFairyCostumeByEpisode(nextEpisode);

                 if (AppConfig.Map.GetEpisodeStartLevel(nextEpisode) == nextLevelNumber)
                 {
                     AppModel.Instance.LstOfReportedUnlockedFairyCostumes.Add(episodeFairy);
                 }
            }
        }

        /// <summary>
        /// Base ScoreForLevel plus GetScoreForStep(s) for every s from StepsLeft down to 1. With 3
        /// steps left it adds the values for steps 3, 2 and 1; with 0 or fewer only the base
        /// remains.
        /// </summary>
        private int GetCurrentScore()
        {
            int currentScore = AppConfig.Score.ScoreForLevel;
            for (int step = Model.StepsLeft; step > 0; step--)
            {
                currentScore += AppConfig.Score.GetScoreForStep(step);
            }
            return currentScore;
        }

        /// <summary>
        /// Gives three stars when the level needs fewer than 5 steps or when at least StartStepLeft
        /// - StepsToResolve steps remain (with 20 start steps and 10 needed, 10 or more left).
        /// Otherwise StepsLeft / StepsToResolve is matched against the thresholds. With 10 needed,
        /// 2 left gives 0.2 and 3 stars, while 1 left gives 0.1 and 1 star. A negative ratio falls
        /// through to 1.
        /// </summary>
        private int GetStars()
        {
            if (Model.CurrentLevel.StepsToResolve < 5 ||
                Model.StepsLeft >= (Model.StartStepLeft - Model.CurrentLevel.StepsToResolve))
            {
                return 3;
            }

            // The float cast keeps the fraction; integer division would give 0 for any StepsLeft
            // below StepsToResolve.
            float percent = (float)Model.StepsLeft / Model.CurrentLevel.StepsToResolve;

            foreach (float minPercent in _mappingPercentToStars.Keys)
            {
                if (percent >= minPercent)
                {
                    return _mappingPercentToStars[minPercent];
                }
            }
            return 1;
        }

        /// <summary>
        /// The per-update step is (score + 1) / 2 s * 0.1 s, so the count takes about 20 updates; a
        /// score of 1000 gives 50.05, added as 50. OnScheduledUpdate is also called directly so the
        /// labels are set at once rather than after the first interval.
        /// </summary>
        private void ShowScoreAndStartAnim()
        {
            _scoreCurrentValueForView = 0;
            _scoreAddAnimValue = (_currentScore + 1) / kShowScoreAnim * kSheduleUpdateAnimTime;
            ScheduleUpdate(kSheduleUpdateAnimTime, true);
            OnScheduledUpdate();
        }

        /// <summary>
        /// Clamps the shown score to the final value and stops the schedule once it is reached. The
        /// best-score label follows the count past the old record: with a best of 500 and a new
        /// score of 1000, it stays 500 until the count exceeds it.
        /// </summary>
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            _scoreCurrentValueForView += (int) _scoreAddAnimValue;

            if (_scoreCurrentValueForView >= _currentScore)
            {
                UnscheduleUpdate();
                _scoreCurrentValueForView = _currentScore;
            }
            if (_bestScoreCurrentValueForView < _scoreCurrentValueForView)
            {
                _bestScoreCurrentValueForView = _scoreCurrentValueForView;
            }

            _txtScore.text = string.Format(kTextScore, _scoreCurrentValueForView);
            _txtBestScore.text = string.Format(kTextBestScore, _bestScoreCurrentValueForView);
        }

        /// <summary>
        /// Star i gets the earned sprite when i &lt; _currentStars, then grows from zero over 2/3 s
        /// after a delay of i * 2/3 s. With three stars and 2 earned, the first two are lit, and
        /// they appear at 0, 0.67 and 1.33 s.
        /// </summary>
        private void ShowStarsAnim()
        {
            for (int i = 0; i < _lstStars.Count; i++)
            {
                _lstStars[i].SetSprite(GetStarSpriteName(_currentStars > i));
                _lstStars[i].transform.localScale = Vector3.zero;
                _lstStars[i].gameObject.ScaleTo(Vector3.one, kShowScoreAnim / 3f, (kShowScoreAnim * i) / 3f, iTween.EaseType.easeOutCubic);
            }
        }

        /// <summary>
        /// The next level index is capped at the last entry of Levels, so on the final level it
        /// stays on that level; the popup closes after the state change.
        /// </summary>
        private void OnNextLevelClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            int nextLevel = System.Math.Min(Model.LevelNumber + 1, Model.Player.Statistic.Levels.Count - 1);
            _gameController.StateMachine.ApplyState<GameFinishLevelState>(GameFinishLevelState.FinishAction.LoadNext, nextLevel);
            Close();
        }
        
        /// <summary>
        /// Without a connection only the tap sound plays.
        /// </summary>
        private void OnFacebookPostClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            if (!MonoSingleton<AppController>.Instance.CheckInternetConnection()) return;
            string message = string.Format(AppConfig.Facebook.TextMessageGameOver, AppConfig.Facebook.LinkInAppStore);
            PostParameters parameters = new PostParameters(AppConfig.Facebook.MessageTittle, message, AppConfig.Facebook.LinkToFacebookImage, AppConfig.Facebook.LinkInAppStore);
            MonoCommand.Execute<SyroLio.Social.TheFacebook.FacebookPostCommand>(parameters);
        }

        /// <summary>
        /// Looking up a game type that has no entry in the table throws KeyNotFoundException.
        /// </summary>
        private string GetStarSpriteName(bool activeSprite)
        {
            return _mappingGameTypeToStarSpriteName[Model.GameType][activeSprite ? 0 : 1];
        }
    }
}
