/*
 * Shows the player's coin and life counts from the shared AppModel and opens purchase popups from
 * its two buttons. Listeners are added in OnStart and removed in OnReleaseResources.
 * OnModelChanged rewrites both labels.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Components
{
	public sealed class CoinsWithLivesController : MGComponentWithModel<AppModel>
    {
        #region Editor fields
        [SerializeField]
        private Text _txtCoins = null;

        [SerializeField]
        private Text _txtLives = null;

        [SerializeField]
        private Button _btnBuyLives = null;

        [SerializeField]
        private Button _btnBuyCoins = null;

        #endregion

		#region Override

		protected override void OnStart()
		{
			base.OnStart();
            _btnBuyLives.onClick.AddListener( OnLivesClick );
            _btnBuyCoins.onClick.AddListener( OnCoinsClick );
		}

        protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
            _btnBuyLives.onClick.RemoveListener( OnLivesClick );
            _btnBuyCoins.onClick.RemoveListener( OnCoinsClick );
        }

	    /// <summary>
	    /// Both labels are rebuilt from Model on every model change. No diffing is done.
	    /// </summary>
	    protected override void OnModelChanged( AppModel model )
        {
            _txtCoins.text = Model.Player.Coins.ToString();
            _txtLives.text = Model.Player.Lives.ToString();
        }
		#endregion

        /// <summary>
        /// With lives already at the configured maximum, the click does nothing at all, with no
        /// sound and no popup. For example, with a max of 5 and 5 lives, it is ignored.
        /// </summary>
        private void OnLivesClick()
        {
            if ( Model.Player.Lives < AppConfig.Game.MaxLives )
            {
                SoundManager.Instance.PlayTapEffect();
                UIManager.OpenPopUp<NeedBuyLivesPopUpController>();
            }
        }

        private void OnCoinsClick()
        {
            SoundManager.Instance.PlayTapEffect();
            UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
        }

    }
}
