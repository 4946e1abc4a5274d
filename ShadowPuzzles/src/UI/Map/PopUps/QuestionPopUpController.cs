/*
 * Shows a timed multiple-choice question and reports through Result whether the player picked the
 * correct answer. OnStart fills the image, title and answer buttons from the QuestionInfo passed
 * as args[0]. It pops the buttons and timer in with scale tweens and schedules the first
 * one-second tick. Each tick in OnScheduledUpdate lowers _timeLeft, redraws the timer, and then
 * either schedules the next tick or closes the popup when time runs out. Clicking an answer sets
 * _result and closes the popup at once, and OnReleaseResources removes the click listeners that
 * OnStart added.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Map.PopUps
{
    public class QuestionPopUpController : UIAnimPopUpController
    {
        public override object Result
        {
            get
            {
                return _result;
            }
        }
        #region MonoBehaviour

        #region misc

        /// <summary>
        /// Seconds between countdown ticks. OnScheduledUpdate schedules the next tick by hand after
        /// each one.
        /// </summary>
        private const float kTimerTickTime = 1;

        #endregion

        #region namespace variables

        [SerializeField]
        private ExtendedImage _imgQuestion;

        [SerializeField]
        private Text _txtQuestionTittle;

        [SerializeField]
        private Text _txtTimer;

        [SerializeField]
        private List<ExtendedButton> _lstBtnAnswers;

        [SerializeField]
        private Image _imgTimerBackground;

        #endregion

        #region private variables
        /// <summary>
        /// Two-digit, zero-padded countdown format, so 5 shows as "05".
        /// </summary>
        private const string kTextTimeLeft = "{0:00}";

        /// <summary>
        /// Height given to buttons 0 and 1 when the question has exactly two answers.
        /// </summary>
        private const int kButtonHeightForTwoButtonLeft = 250;

        /// <summary>
        /// Stays false unless a clicked answer matches CorrectAnswerIndex, so closing on timeout
        /// gives a wrong-answer Result.
        /// </summary>
        private bool _result;

        private int _timeLeft;

        private QuestionInfo _question;

        #endregion
        #endregion
        #region public methods

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            _question = args[0] as QuestionInfo;
            _imgQuestion.SetSprite(_question.QuestionSpriteName);
            _txtQuestionTittle.text = _question.Tittle;
            for (int index = 0; index < _lstBtnAnswers.Count; index++)
            {
                // Copy of the loop index for the lambda. A for-loop variable is one shared
                // variable, so capturing index directly would give every button the value it has
                // after the loop.
                int answerIndex = index;
                _lstBtnAnswers[index].onClick.AddListener(() => OnAnswerClick(answerIndex));
                // Buttons beyond the number of possible answers are hidden. The others get their
                // answer text and grow from zero scale.
                if (_question.LstPossibleAnswers.Count > index)
                {
                    _lstBtnAnswers[index].Label.text = _question.LstPossibleAnswers[index];
                    _lstBtnAnswers[index].transform.localScale = Vector3.zero;
                    _lstBtnAnswers[index].gameObject.ScaleTo(Vector3.one, 0.5f, 0.5f);
                }
                else
                    _lstBtnAnswers[index].gameObject.SetActive(false);
                // With exactly two answers, button 1 takes the position of button 2, and buttons 0
                // and 1 both get the kButtonHeightForTwoButtonLeft height.
                if (_question.LstPossibleAnswers.Count == 2)
                {
                    _lstBtnAnswers[1].transform.position = _lstBtnAnswers[2].transform.position;
                    _lstBtnAnswers[0].GetComponent<RectTransform>().sizeDelta = new Vector2(_lstBtnAnswers[0].GetComponent<RectTransform>().sizeDelta.x, kButtonHeightForTwoButtonLeft);
                    _lstBtnAnswers[1].GetComponent<RectTransform>().sizeDelta = new Vector2(_lstBtnAnswers[1].GetComponent<RectTransform>().sizeDelta.x, kButtonHeightForTwoButtonLeft);
                }
            }
            // The countdown ticks once per kTimerTickTime (1 s), so TimeForAnswer is in seconds. A
            // TimeForAnswer of 10 shows "10", then "09", and so on.
            _timeLeft = _question.TimeForAnswer;
            UpdateTimeLeft();
            _imgTimerBackground.transform.localScale = Vector3.zero;
            _imgTimerBackground.gameObject.ScaleTo(Vector3.one, 0.5f, 0.5f);
            ScheduleUpdate(kTimerTickTime, false);
        }

        #endregion

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _lstBtnAnswers.ForEach(item => item.onClick.RemoveAllListeners());
        }
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // The value is decremented before it is redrawn. Starting from 3, the display goes 02,
            // 01, 00, and the popup closes on the tick that shows 00. A TimeForAnswer of 0 or less
            // closes on the first tick.
            _timeLeft--;
            UpdateTimeLeft();
            if (_timeLeft <= 0)
            {
                UnscheduleUpdate();
                Close();
            }
            else
                ScheduleUpdate(kTimerTickTime, false);
        }
        #region private methods

        private void UpdateTimeLeft()
        {
            _txtTimer.text = string.Format(kTextTimeLeft, _timeLeft);
        }

        private void OnAnswerClick(int index)
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            // The compared index is the button's position, which matches the answer's position in
            // LstPossibleAnswers.
            _result = index == _question.CorrectAnswerIndex;
            Close();
        }

        #endregion
    }
}
