/*
 * Offers coins for watching an interstitial video ad or for running the Facebook invite command,
 * and shows each reward amount from AppConfig.Purchases on its label. OnStart attaches the two
 * button handlers, and OnReleaseResources removes those same handlers. Each path starts an async
 * command and adds coins only in its success responder. That responder then flags the data for
 * Facebook saving and marks both the player and the app model as changed. A failed video shows the
 * command's error in a message pop-up, while a failed invite is only logged.
 */
using SyroLio.Core;
using SyroLio.Extentions;
using SyroLio.Social.TheFacebook;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    /// <summary>
    /// Rewards coins for watching a video ad or inviting Facebook friends; amounts come from
    /// AppConfig.Purchases.
    /// </summary>
    internal sealed class FreeCoinsPopUpController : UIPopUpControllerWithAppModel
    {
        #region SerializedFields
        [SerializeField]
        private Button _btnWathVideo;

        [SerializeField]
        private Button _btnInvateFriends;

        [SerializeField]
        private Text _txtWatchVideoPayment;

        [SerializeField]
        private Text _txtShareFacebookPayment;

        #endregion

        #region Private fields
        /// <summary>
        /// Set when an ad request starts and cleared by either ad callback.
        /// </summary>
        private bool _isVideoAdsLoading;
        #endregion

        #region Public Methods
        public override void OnStart(object[] args)
        {
            base.OnStart(args);


            _btnWathVideo.onClick.AddListener(OnWatchVideoClick);
            _btnInvateFriends.onClick.AddListener(OnInvateFriendsClick);

            _txtWatchVideoPayment.text = AppConfig.Purchases.CoinsPerVideo.ToString();
            _txtShareFacebookPayment.text = AppConfig.Purchases.CoinsPerInvateByFacebook.ToString();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Removing by method reference detaches only these handlers, so any other listeners on
            // the buttons stay.
            _btnWathVideo.onClick.RemoveListener(OnWatchVideoClick);
            _btnInvateFriends.onClick.RemoveListener(OnInvateFriendsClick);
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// _isVideoAdsLoading stops a second ad from starting before the first finishes.
        /// </summary>
        private void OnWatchVideoClick()
        {
            if (_isVideoAdsLoading)
            {
                return;
            }
            SoundManager.Instance.PlayTapEffect();
            // When the connection check fails, no ad starts and the flag stays clear, so a later
            // tap can try again.
            if (AppController.Instance.CheckInternetConnection())
            {
                _isVideoAdsLoading = true;
                
                // Requests an interstitial at the configured cached location, and both responders
                // clear the flag.
                MonoCommand.Execute<ShowChartBoostAdvertisingCommand>(AdvertisingType.Interstial,
                    AppConfig.Chartboost.CachedLocation).AsyncToken.AddResponder(new Responder<StateCommand>(OnVideoWatched, OnVideoWatchedFaullt));
            }
            
        }

        /// <summary>
        /// Has no in-progress guard, so repeated taps can start several invite dialogs.
        /// </summary>
        private void OnInvateFriendsClick()
        {
            SoundManager.Instance.PlayTapEffect();
            if (AppController.Instance.CheckInternetConnection())
            {
                MonoCommand.Execute<FacebookInviteFriendsCommand>().AsyncToken.
                    AddResponder(new Responder<FacebookInviteFriendsCommand>(OnInvatedFriends, OnInvatedFriendsError));
                
            }
        }


        private void OnVideoWatched(StateCommand obj)
        {
            // The guard is cleared before the reward is added, so the next video can be requested.
            _isVideoAdsLoading = false;
            Model.Player.Coins += AppConfig.Purchases.CoinsPerVideo;
            // The new balance is marked for saving to Facebook, and both models are flagged so
            // that observers of either one refresh.
            Model.NeedSaveFacebookData = true;
            Model.Player.SetChanged();
            Model.SetChanged();
        }

        private void OnVideoWatchedFaullt(StateCommand command)
        {
            // The command's ErrorResult becomes the message text, because MessagePopUpController
            // displays args[0].
            UIManager.OpenPopUp<MessagePopUpController>((command as ShowChartBoostAdvertisingCommand).ErrorResult);
            _isVideoAdsLoading = false;
        }

        

        /// <summary>
        /// Every successful invite command pays the reward, whatever number of friends was invited.
        /// </summary>
        private void OnInvatedFriends(FacebookInviteFriendsCommand command)
        {
            Model.Player.Coins += AppConfig.Purchases.CoinsPerInvateByFacebook;
            Model.NeedSaveFacebookData = true;
            Model.Player.SetChanged();
            Model.SetChanged();
        }

        private void OnInvatedFriendsError(FacebookInviteFriendsCommand command)
        {
            // A failed invite grants nothing and shows nothing to the player.
            MonoLog.Log(MonoLogChannel.Facebook, "Facebook invite friends fault");

        }
        #endregion
    }
}
