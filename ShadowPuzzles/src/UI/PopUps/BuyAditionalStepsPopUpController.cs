/*
 * Offers the player extra moves in the running game in exchange for coins. OnStart takes the
 * GameModel from args[0], works out how many steps to offer from the game's starting step count
 * and the bonus config, and fills the title and price labels. Buying compares the player's coins
 * with the bonus price. On success it deducts the coins, counts the bonus, adds the steps to the
 * game model, sets Result to true and closes. Otherwise it opens the coin shop.
 */
using SyroLio.Core;
using SyroLio.InApp;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal sealed class BuyAditionalStepsPopUpController : UIPopUpControllerWithAppModel
    {
        #region Const Fields
        private const string kTextStepsValue = "+ {0} Steps";
        private const string kTextForBuyBtn = "Buy Now For {0}";
        #endregion

        #region SerializedFields
        [SerializeField]
        private Text _txtBuyTittle;
        [SerializeField]
        private ExtendedButton _btnBuy;
        #endregion

        #region Private fields
        /// <summary>
        /// Stays false unless a purchase completes, so a caller reading Result after close can tell
        /// whether steps were added.
        /// </summary>
        private bool _result;

        private int _needAddSteps;

        private GameModel _gameModel;
        #endregion

        #region Private Properties

        private int Price
        {
            get { return AppConfig.GameBonuses.GetInfo(GameBonusType.AditionalSteps).Price; }
        }
        #endregion

        #region Public Properties
        public override object Result
        {
            get { return _result; }
        }
        #endregion

        #region Public Methods
        public override void OnStart(object[] args)
        {
            base.OnStart(args);

            // args[0] must be a GameModel; with anything else the as-cast gives null and the next
            // line throws.
            _gameModel = args[0] as GameModel;

            // Dividing by 100f keeps the percentage fractional, and the int cast truncates: 30
            // starting steps at 25 percent gives 7.5, then 7, before the minimum below is applied.
            _needAddSteps = (int)(_gameModel.StartStepLeft * (AppConfig.GameBonuses.AditionalStepsPersent / 100f));
            if (_needAddSteps < AppConfig.GameBonuses.MinAditionalSteps)
            {
                _needAddSteps = AppConfig.GameBonuses.MinAditionalSteps;
            }

            _txtBuyTittle.text = string.Format(kTextStepsValue, _needAddSteps);

            _btnBuy.Label.text = string.Format(kTextForBuyBtn, Price);
            
            _btnBuy.onClick.AddListener(OnBtnBuyClick);
        }

        #endregion

        #region Private Methods
        private void OnBtnBuyClick()
        {
            SoundManager.Instance.PlayTapEffect();

            if (Model.Player.Coins >= AppConfig.GameBonuses.GetInfo(GameBonusType.AditionalSteps).Price)
            {
                Model.Player.GameBonuses[GameBonusType.AditionalSteps]++;
                Model.Player.Coins -= AppConfig.GameBonuses.GetInfo(GameBonusType.AditionalSteps).Price;
                Model.SetChanged();

                _gameModel.AddAditionalSteps(_needAddSteps);
                _gameModel.SetChanged();

                _result = true;
                Close();
            }
            else
            {
                // Close is not called on this path, so this popup is not closed when the coin shop
                // opens.
                UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
            }
        }
        #endregion
    }
}
