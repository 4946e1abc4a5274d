/*
 * Shows a text message while game time is paused. OnStart sets Time.timeScale to 0, hides the
 * text, and tweens the background width from 200 to 1536 over half a second, showing the text when
 * the tween ends. Releasing the left mouse button closes the popup, and BeforePopUpClose stops the
 * tween and sets timeScale back to 1.
 */
using SyroLio.Extentions;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal sealed class MessagePopUpController : UIPopUpController
    {
        private const int kStartLength = 200;
        private const int kEndLength = 1536;

        private const float kAnimTime = 0.5f;
        
        #region SerializedFields
        [SerializeField]
        private Text _txtMessage;

        [SerializeField]
        private Image _imgBacground;
        #endregion

        #region Public Methods
        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            Time.timeScale = 0;

            // args[0] must be a string; the cast throws otherwise.
            _txtMessage.text = (string) args[0];
            _txtMessage.gameObject.SetActive(false);

            gameObject.ValueTo(kStartLength, kEndLength, iTween.EaseType.easeOutExpo, kAnimTime, 0, OnUpdateValue,
                OnCompleteAnim, true);

        }

        protected override void BeforePopUpClose()
        {
            base.BeforePopUpClose();

            iTween.Stop(gameObject);

            Time.timeScale = 1;
        }

        private void OnUpdateValue(float value)
        {
            // Only the width follows the tween; the height keeps its current value.
            _imgBacground.rectTransform.sizeDelta = new Vector2(value, _imgBacground.rectTransform.sizeDelta.y);
        }

        private void OnCompleteAnim()
        {
            _txtMessage.gameObject.SetActive(true);
        }

        protected override void Update()
        {
            base.Update();

            if (Input.GetMouseButtonUp(0))
            {
                Close();
            }
        }
        #endregion
    }
}
