/*
 * Shows a purchase panel for one game bonus, with its icon, its description and a price button,
 * and lets the player buy it with coins. ShowPanel must be called first: it sets the bonus,
 * attaches the panel to a parent and starts a looping bob animation. The buy handler changes the
 * player's coins and bonus counts on the shared AppModel and marks it changed. OnModelChanged
 * refreshes the coin label. Closing raises Closed, then destroys the panel's object.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.PopUps;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Components
{
	public class BuyBonusPanelController : MGComponentWithModel<AppModel>
	{
		#region Static fields

		/// <summary>
		/// Maps each bonus type to the atlas sprite name for its big icon. It is filled once in the
		/// static constructor, so a new bonus type needs an entry there or ShowPanel only logs.
		/// </summary>
		private static Dictionary<GameBonusType, string> _mappingBonusTypeToSpriteName;

		#endregion

		private const string kPriceText = "Buy {0}";

		[SerializeField]
		private Text _txtDescription = null;

		[SerializeField]
		private ExtendedButton _btnBuy = null;

		[SerializeField]
		private ExtendedButton _btnCoins = null;

		[SerializeField]
		private ExtendedButton _btnClose = null;

		[SerializeField]
		private ExtendedImage _imgBonus;

		[SerializeField]
		private Image _imgBackground;

		private GameBonusType _bonus;

		#region Event

		public event Action<BuyBonusPanelController> Closed;

		#endregion

		/// <summary>
		/// Read from the bonus config on every access, so the label, the coin check and the
		/// deduction all use the same configured price.
		/// </summary>
		private int Price
		{
			get { return AppConfig.GameBonuses.GetInfo( _bonus ).Price; }
		}

		static BuyBonusPanelController()
		{
			_mappingBonusTypeToSpriteName = new Dictionary<GameBonusType, string>();
			_mappingBonusTypeToSpriteName.Add( GameBonusType.ResolveLevel, BonusesAtlas.IconBig_Resolve );
			_mappingBonusTypeToSpriteName.Add( GameBonusType.SelectCrouseType, BonusesAtlas.IconBig_Choose_Cruser );
			_mappingBonusTypeToSpriteName.Add( GameBonusType.ShowPicture, BonusesAtlas.IconBig_Tube_FinalPicture );
			_mappingBonusTypeToSpriteName.Add( GameBonusType.SwapElements, BonusesAtlas.IconBig_Switch );
		}

		#region Override

		protected override void OnStart()
		{
			base.OnStart();

			_btnClose.onClick.AddListener( OnCloseClick );
			_btnBuy.onClick.AddListener( OnBuyClick );
			_btnCoins.onClick.AddListener( OnCoinsClick );
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_btnClose.onClick.RemoveListener( OnCloseClick );
			_btnBuy.onClick.RemoveListener( OnBuyClick );
			_btnCoins.onClick.RemoveListener( OnCoinsClick );
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Stops any running tween first, so repeated calls don't stack ping-pong moves. SetParent
		/// with false keeps local values, so shift is an anchored offset inside the new parent.
		/// </summary>
		public void ShowPanel( GameBonusType bonusType, Transform parent, Vector2 shift )
		{
			iTween.Stop( gameObject );
			_bonus = bonusType;

			transform.SetParent( parent, false );
			transform.GetComponent<RectTransform>().anchoredPosition = shift;

			// A type with no mapped sprite only logs, and the image keeps whatever sprite it had
			// before.
			if( _mappingBonusTypeToSpriteName.ContainsKey( _bonus ) )
			{
				_imgBonus.SetSprite( _mappingBonusTypeToSpriteName[_bonus] );
			}
			else
			{
				MonoLog.Log( MonoLogChannel.Exceptions, "Need add all bonus sprite!" );
			}

			_txtDescription.text = AppConfig.GameBonuses.GetInfo( _bonus ).Description;
			_btnBuy.Label.text = string.Format( kPriceText, Price );
			Model = AppModel.Instance;

			// Zeroes only the world-space x of the background and leaves its y and z as they are.
			Vector3 pos = _imgBackground.transform.position;
			pos.x = 0;
			_imgBackground.transform.position = pos;
			// Moves the object by (0, -0.2, 1) over 1.5 s and back, looping until iTween.Stop is
			// called in ShowPanel or on close.
			gameObject.MoveAdd( new Vector3( 0, -0.2f, 1.0f ), 1.5f, 0, iTween.EaseType.linear, LoopType.pingPong );
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Closed is raised before the object is deactivated and destroyed, so subscribers still
		/// get a live instance.
		/// </summary>
		private void OnCloseClick()
		{
			SoundManager.Instance.PlayTapEffect();
			iTween.Stop( gameObject );
			Closed.SafeInvoke( this );
			gameObject.SetActive( false );
			Destroy( gameObject );
		}

		private void OnBuyClick()
		{
			SoundManager.Instance.PlayTapEffect();

			// For example, with 50 coins and a price of 30, the bonus count rises by one and 20
			// coins remain. With 20 coins, nothing is spent and the coin purchase popup opens. The
			// panel stays open, so the player can buy again.
			if( Model.Player.Coins >= Price )
			{
				Model.Player.GameBonuses[_bonus]++;
				Model.Player.Coins -= Price;
				Model.SetChanged();
			}
			else
			{
				UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
			}
		}

		private void OnCoinsClick()
		{
			SoundManager.Instance.PlayTapEffect();
			UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
		}

		#endregion

		#region MGComponent

		/// <summary>
		/// Reads the coin count from Model, not from the parameter.
		/// </summary>
		protected override void OnModelChanged( AppModel model )
		{
			_btnCoins.Label.text = Model.Player.Coins.ToString();
		}

		#endregion

	}
}
