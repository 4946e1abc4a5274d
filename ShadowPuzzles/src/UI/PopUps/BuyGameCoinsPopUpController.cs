/*
 * Runs the coin shop: coin packs bought through the in-app store, a remove-ads purchase, restoring
 * that purchase from past transactions, and free coins for watching an ad. Each store action is
 * asynchronous. A click starts a command and attaches a responder, and its success or failure
 * callback updates the model and clears the busy flag. _isAlreadyBuying blocks a second purchase
 * or restore while one is pending, and _isVideoAdsLoading does the same for the ad. Coin grants
 * and the remove-ads flag are written to the app model with SetChanged, and OnObjectChanged hides
 * the remove-ads button once ads are removed.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.Extentions;
using SyroLio.InApp;
using SyroLio.InApp.Commands;
using SyroLio.Social.TheFacebook;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal sealed class BuyGameCoinsPopUpController : UIPopUpControllerWithAppModel
    {
        #region ConstFields

        private const string kTextCoint = "- {0}";

        #region Messages
        private const string kCannotMakePlaymentsPopUp = "Sorry, but you can not make any purchases";
        #endregion

        #endregion

        #region SerializedFields
        [SerializeField]
        private List<ExtendedButton> _lstBuyBtns;

        [SerializeField]
        private List<Text> _lstCoins;

        [SerializeField]
        private Button _btnFreeGold;

        [SerializeField]
        private Button _btnRestorePurshase;

        [SerializeField]
        private ExtendedButton _btnRemoveAds;
        
        #endregion


        #region Private fields
        /// <summary>
        /// Shared by the coin, remove-ads and restore flows. Each of their success and failure
        /// callbacks resets it; without that reset, later taps on those buttons would be ignored.
        /// </summary>
        private bool _isAlreadyBuying;

        private bool _isVideoAdsLoading;
        #endregion
        
        #region Public Methods

        public override void OnStart(object[] args)
        {
            base.OnStart(args);

          

            _btnRemoveAds.Label.text = GetPurchasePrice(AppConfig.Purchases.RemoveAdId);
            _btnRemoveAds.onClick.AddListener(OnRemoweAdsClick);

            _isAlreadyBuying = false;

            // _lstCoins is indexed alongside _lstBuyBtns, so it needs at least as many entries.
            // Pack i's coin count and store price both come from the product id for index i.
            for (int i = 0; i < _lstBuyBtns.Count; i++)
            {
                _lstCoins[i].text = string.Format(kTextCoint, GetCoinsInPack(i));
                _lstBuyBtns[i].Label.text = GetPurchasePrice(AppConfig.Purchases.GetCoinPackId(i));
                // Copied into a local inside the loop so that each lambda captures its own product
                // id.
                var coinsPackId = AppConfig.Purchases.GetCoinPackId(i);
                _lstBuyBtns[i].onClick.AddListener(() => OnBuyCoinBtnClick(coinsPackId));
            }

            
            _btnFreeGold.onClick.AddListener(OnFreeGoldClicked);

            _btnRestorePurshase.onClick.AddListener(OnRestorePurhaseClick);

            // Flags the app model changed right after setup; OnObjectChanged is where the
            // remove-ads button is shown or hidden.
            Model.SetChanged();

        }
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // The buy-button listeners are lambdas with no stored reference, so they are cleared
            // all at once.
            _lstBuyBtns.ForEach(button => button.onClick.RemoveAllListeners());
            _btnFreeGold.onClick.RemoveAllListeners();
        }

        public override void OnObjectChanged(Observable observable)
        {
            base.OnObjectChanged(observable);

            _btnRemoveAds.gameObject.SetActive(!Model.RemoveAds);
            
        }
        #endregion

        #region Private Methods

        private void OnBuyCoinBtnClick(string productId)
        {
            // Returns before the tap sound, so taps during a pending purchase make no sound.
            if (_isAlreadyBuying)
            {
                return;
            }
            SoundManager.Instance.PlayTapEffect();
            // When the connection check fails, this method does nothing more.
            if (AppController.Instance.CheckInternetConnection())
            {
                if (InAppManager.IsEnabled)
                {
                    // Set before Buy is called, so a tap while the store is responding is ignored.
                    _isAlreadyBuying = true;
                    InAppManager.Instance.Buy(productId).AddResponder(new Responder<StateCommand>(OnSuccesfullCoinsPurchase, OnFailedCoinsPurchase));
                }
                else
                {
                    ShowCannotMakePurchasesPopUp();
                }

            }
        }

        private void OnRemoweAdsClick()
        {
            if (_isAlreadyBuying)
            {
                return;
            }
            SoundManager.Instance.PlayTapEffect();
            if (AppController.Instance.CheckInternetConnection())
            {
                if (InAppManager.IsEnabled)
                {
                    _isAlreadyBuying = true;
                    
                    InAppManager.Instance.Buy(AppConfig.Purchases.RemoveAdId)
                .AddResponder(new Responder<StateCommand>(OnSuccesfullRemoveAdsPurchase, OnFailedRemoveAdsPurchase));
                }
                else
                {
                    ShowCannotMakePurchasesPopUp();
                }
            }
        }

        private void OnRestorePurhaseClick()
        {
            if (_isAlreadyBuying)
            {
                return;
            }
            SoundManager.Instance.PlayTapEffect();
            // Skipped once ads are already removed, because the remove-ads id is the only one the
            // restore callback acts on.
            if (!Model.RemoveAds && AppController.Instance.CheckInternetConnection())
            {
                _isAlreadyBuying = true;
                AppController.Instance.StateMachine.Execute<DownloadInAppTransactionsCommand>()
                    .AsyncToken.AddResponder(new Responder<StateCommand>(OnListOfMakedPurchasesDownloaded, OnListOfMakedPurchasesFalled));
            }
        }

        
        /// <summary>
        /// Prefers the live store price and caches it. When the store returns an empty string, the
        /// last cached price for that id is shown instead.
        /// </summary>
        private string GetPurchasePrice(string id)
        {
            
            string price = InAppManager.Instance.GetPrice(id);
            if (price != string.Empty)
            {
                AppController.Instance.SetCachedPrice(id, price);
            }
            return AppController.Instance.GetCachedPrice(id);
        }

        private int GetCoinsInPack(int packIndex)
        {
            return AppConfig.Purchases.GetCoinsValue(AppConfig.Purchases.GetCoinPackId(packIndex));
        }

        private void OnSuccesfullCoinsPurchase(StateCommand command)
        {
            _isAlreadyBuying = false;
            // The coin amount is looked up from the product id carried by the completed command,
            // not from the button that started it.
            Model.Player.Coins += AppConfig.Purchases.GetCoinsValue((command as InAppBuyCommand).ProductId);
            Model.NeedSaveFacebookData = true;
            Model.SetChanged();
        }

        private void OnFailedCoinsPurchase(StateCommand command)
        {
            _isAlreadyBuying = false;
        }

        private void OnSuccesfullRemoveAdsPurchase(StateCommand obj)
        {
            _isAlreadyBuying = false;
            Model.RemoveAds = true;
            Model.SetChanged();

        }

        private void OnFailedRemoveAdsPurchase(StateCommand obj)
        {
            _isAlreadyBuying = false;
        }

        private void ShowCannotMakePurchasesPopUp()
        {
            UIManager.OpenPopUp<MessagePopUpController>(kCannotMakePlaymentsPopUp);
        }

        private void OnListOfMakedPurchasesDownloaded(StateCommand command)
        {
            _isAlreadyBuying = false;
            foreach (var id in (command as DownloadInAppTransactionsCommand).LstTransactionsIds)
            {
                // Only an id equal to RemoveAdId sets RemoveAds; every other restored id is passed
                // over.
                if (id.Equals(AppConfig.Purchases.RemoveAdId))
                {
                    Model.RemoveAds = true;
                    Model.SetChanged();
                }
            }
        }

        private void OnListOfMakedPurchasesFalled(StateCommand command)
        {
            _isAlreadyBuying = false;
            UIManager.OpenPopUp<MessagePopUpController>(string.Format("Could not resotre purchases: {0}",
                (command as DownloadInAppTransactionsCommand).Error));
        }
        

        private void OnFreeGoldClicked()
        {
            if (_isVideoAdsLoading)
            {
                return;
            }
            SoundManager.Instance.PlayTapEffect();
            if (AppController.Instance.CheckInternetConnection())
            {
                _isVideoAdsLoading = true;
                // Shows an interstitial at the configured cached location; the coin reward is
                // granted only in the success callback.
                MonoCommand.Execute<ShowChartBoostAdvertisingCommand>(AdvertisingType.Interstial,
                    AppConfig.Chartboost.CachedLocation).AsyncToken.AddResponder(new Responder<StateCommand>(OnVideoWatched, OnVideoWatchedFaullt));
            }
            
        }

        private void OnVideoWatched(StateCommand obj)
        {
            _isVideoAdsLoading = false;
            Model.Player.Coins += AppConfig.Purchases.CoinsPerVideo;
            Model.NeedSaveFacebookData = true;
            // Both the player and the app model are flagged changed, so observers of either one
            // see the new coin total.
            Model.Player.SetChanged();
            Model.SetChanged();
        }

        private void OnVideoWatchedFaullt(StateCommand command)
        {
            // The failed command's ErrorResult is used as the message text.
            UIManager.OpenPopUp<MessagePopUpController>((command as ShowChartBoostAdvertisingCommand).ErrorResult);
            _isVideoAdsLoading = false;
        }
        #endregion
    }
}
