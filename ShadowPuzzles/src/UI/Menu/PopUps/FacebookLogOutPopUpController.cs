/*
 * Confirms a Facebook logout and carries it out after first saving the player's progress. Confirm
 * sets the model's NeedSaveFacebookData flag and waits for AppController's FacebookProgressSaved
 * event. OnFacebookDataSaved then logs out and resets local player data on success, or shows an
 * error message on failure, and closes in both cases. Cancel just closes, and OnReleaseResources
 * removes the button listeners and the save handler.
 */
using SyroLio.Core;
using SyroLio.Social.TheFacebook;
using SyroLio.UI;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu.PopUps
{
    internal class FacebookLogOutPopUpController : UIAnimPopUpController
    {
        private const string kCanNotSaveData = "Can not connect to facebook";

         #region namespace variables
        [SerializeField]
        private Button _btnConfirm;

        [SerializeField]
        private Button _btnCancel;

        [SerializeField]
        private FacebookUserSlot _userSlot;
         #endregion

        #region public methods
        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            _btnConfirm.onClick.AddListener(OnConfirmClick);
            _btnCancel.onClick.AddListener(OnCancelClick);
            _userSlot.Model = AppModel.Instance.FacebookPlayer;
        }
        #endregion

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnConfirm.onClick.RemoveListener(OnConfirmClick);
            _btnCancel.onClick.RemoveListener(OnCancelClick);         
            MonoSingleton<AppController>.Instance.FacebookProgressSaved -= OnFacebookDataSaved;
        }
        #region private methods

        private void OnConfirmClick()
        {
            // Without an internet connection the click does nothing and the popup stays open. Both
            // buttons are disabled while the save runs, so neither can be pressed again while
            // waiting.
            if (MonoSingleton<AppController>.Instance.CheckInternetConnection())
            {
                MonoSingleton<SoundManager>.Instance.PlayTapEffect();
                _btnConfirm.enabled = false;
                _btnCancel.enabled = false;
                MonoSingleton<AppController>.Instance.FacebookProgressSaved += OnFacebookDataSaved;
                AppModel.Instance.NeedSaveFacebookData = true;
                AppModel.Instance.SetChanged();
            }
        }

        private void OnCancelClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            Close();
        }

        /// <summary>
        /// Raising UploadingPlayerStatistic after the reset lets a listening map ready state reload
        /// its scene.
        /// </summary>
        private void OnFacebookDataSaved(bool res)
        {
            if (res)
            {
                FB.Logout();
                AppModel.Instance.Player.ClearProgressForNewFacebookUser();
                AppModel.Instance.PrepareDatalForNewFacebookUser();
                AppModel.Instance.FacebookPlayer = null;
                AppModel.Instance.SetChanged();
                ActionUtils.SafeInvoke(MonoSingleton<AppController>.Instance.UploadingPlayerStatistic);
            }
            else
                UIManager.OpenPopUp<MessagePopUpController>(kCanNotSaveData);
            Close();
        }

        #endregion
    }
}
