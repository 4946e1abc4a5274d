/*
 * Shows a popup that sells extra lives for coins. On start it fills the lives-amount and price
 * labels from the game bonus config and subscribes to the life-respawn countdown. A buy click
 * either spends the coins, adds the lives and closes with a true result, or opens the coin
 * purchase popup when the player cannot afford it. Listeners added in OnStart are removed in
 * OnReleaseResources.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain.GameBonuses;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal sealed class NeedBuyLivesPopUpController : UIPopUpControllerWithAppModel
    {
        /// <summary>
        /// {1:00} pads the seconds to two digits, so 5 remaining seconds shows as "05".
        /// </summary>
        private const string kTextTimeForLiveRespawnLeft = "Next Life - {0} : {1:00}";
        private const string kTextLivesValue = "+ {0} Lives";
        private const string kTextForBuyBtn = "Buy Now For {0}";

        [SerializeField] private Text _txtLivesValue;
        [SerializeField] private Text _txtNextLive;
        [SerializeField] private ExtendedButton _btnBuy;

        private bool _result;

        /// <summary>
        /// Stays false unless a purchase completes, so closing any other way reports no purchase.
        /// </summary>
        public override object Result { get { return _result; } }
        private int Price { get { return AppConfig.GameBonuses.GetInfo(GameBonusType.AditionalLives).Price; } }
        private int LivesForPurchase { get { return AppConfig.GameBonuses.AditionalLivesBonus; } }

        public override void OnStart(object[] args)
        {
            // Must run first, because the base call assigns Model, which is read below.
            base.OnStart(args);
            _txtLivesValue.text = string.Format(kTextLivesValue, LivesForPurchase);
            _btnBuy.Label.text = string.Format(kTextForBuyBtn, Price);
            _btnBuy.onClick.AddListener(OnBtnBuyClick);
            AppController.Instance.TimeLeftForLiveRespawnChanged += OnTimeLeftForLiveRespawnChanged;
            // Calling the handler directly fills the countdown label before the first change event
            // arrives.
            OnTimeLeftForLiveRespawnChanged(Model.Player.TimeLeftToNextLiveRespawningInSecond);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnBuy.onClick.RemoveListener(OnBtnBuyClick);
            AppController.Instance.TimeLeftForLiveRespawnChanged -= OnTimeLeftForLiveRespawnChanged;
        }

        private void OnBtnBuyClick()
        {
            SoundManager.Instance.PlayTapEffect();
            // Price is read again from config on each access, so the check and the deduction use
            // the same current value.
            if (Model.Player.Coins >= Price)
            {
                Model.Player.Coins -= Price;
                Model.Player.Lives += AppConfig.GameBonuses.AditionalLivesBonus;
                _result = true;
                Model.SetChanged();
                Close();
            }
            else
            {
                // When coins are short, this popup stays open and its result stays false.
                UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
            }
        }

        private void OnTimeLeftForLiveRespawnChanged(int timeInSec)
        {
            _txtNextLive.text = string.Format(kTextTimeForLiveRespawnLeft, DateUtils.SecondToMinute(timeInSec), DateUtils.SecondRemnant(timeInSec));
        }
    }
}
