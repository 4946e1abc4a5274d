/*
 * Asks the player to log in to Facebook and, after login, loads saved progress from a Facebook
 * graph object. The login click runs FacebookInitializationCommand; its callback stores the
 * returned user in AppModel and then reads the object named in AppConfig. On a successful read,
 * saving to Facebook is switched on. If the stored client data version equals the app's, progress,
 * fairy costumes, bonuses and coins replace the local values. Statistics upload is then triggered
 * and the popup closes. A failed read only logs and closes.
 */
using System;
using SyroLio.Core;
using SyroLio.Extentions;
using SyroLio.Social.TheFacebook;
using SyroLio.UI;
using ShadowPuzzles.UI.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal class FacebookNeedLoginPopUpController : UIPopUpController
    {
        #region Serialized Fields
        [SerializeField]
        private Button _btnLogin;
        #endregion

        #region Public Methods
        public override void OnStart(object[] args)
        {
            base.OnStart(args);

            _btnLogin.onClick.AddListener(OnLoginClick);
        }
        #endregion

        
        #region Private Methods
        private void OnLoginClick()
        {
            SoundManager.Instance.PlayTapEffect();
            if (AppController.Instance.CheckInternetConnection())
            {
                MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken.
                    AddResponder(new Responder<FacebookInitializationCommand>(OnFacebookInitializeResult));
            }
            
        }

        private void OnFacebookInitializeResult(FacebookInitializationCommand command)
        {
            // FinishedWithSuccess is only logged; the object read below starts either way.
            MonoLog.Log(MonoLogChannel.Facebook, string.Format("Facebook initialize {0}", command.FinishedWithSuccess));
            AppModel.Instance.FacebookPlayer = command.User;
            var gameObjectParams = new FacebookObjectParameters(AppConfig.Facebook.GraphObjectName);

            MonoCommand.Execute<FacebookReadObjectCommand>(gameObjectParams).AsyncToken.
                AddResponder(new Responder<FacebookReadObjectCommand>(OnGameSettingsRead, OnGameSettingReadFault));
        }

        private void OnGameSettingsRead(FacebookReadObjectCommand command)
        {
            // From now on progress is saved to Facebook, whether or not a saved object was read.
            AppModel.Instance.IsSavingFacebookMode = true;
            // Stored data is applied only when the version key is present and equals
            // AppModel.ClienDataVersion, so a saved version 3 against a client at 4 leaves local
            // progress as it is. int.Parse throws if the stored value is not an integer.
            if (command.Data != null && command.Data.Contains(AppConfig.Facebook.KeyCliendDataVersion) &&
                AppModel.Instance.ClienDataVersion == int.Parse(command.Data[AppConfig.Facebook.KeyCliendDataVersion].ToString()))
            {
                ProgressSavingInFacebookUtil.UpdatePlayerStatistic(command.Data[AppConfig.Facebook.KeyProgress].ToString());
                ProgressSavingInFacebookUtil.UpdateFairyInformation(command.Data[AppConfig.Facebook.KeyFairyCostumes].ToString());
                ProgressSavingInFacebookUtil.UpdatePlayerBonusesData(command.Data[AppConfig.Facebook.KeyBonuses].ToString());
                AppModel.Instance.Player.Coins = int.Parse(command.Data[AppConfig.Facebook.KeyMoney].ToString());
            }
            AppModel.Instance.SetChanged();
            MonoLog.Log(MonoLogChannel.Facebook, "On game setting loaded success");

            // UploadingPlayerStatistic is raised only after the model has been updated and flagged
            // changed.
            AppController.Instance.UploadingPlayerStatistic.SafeInvoke();
            Close();
        }

        private void OnGameSettingReadFault(FacebookReadObjectCommand command)
        {
            MonoLog.Log(MonoLogChannel.Facebook, "On game setting loaded fault");
            
            // IsSavingFacebookMode is left unchanged on this path.
            Close();
        }
        #endregion
    }
}
