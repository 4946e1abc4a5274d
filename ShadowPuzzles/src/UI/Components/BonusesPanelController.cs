/*
 * Drives the game-bonus button panel from the app model. Applying a model picks one of two
 * serialized layouts: the two-bonus set when the current game type has exactly two bonuses,
 * otherwise the standard set. Only that layout's parent is activated, and its click listeners are
 * rebound. Each model change refreshes every slot's sprite, count label, buy marker and
 * visibility. A click plays the tap sound and raises ClickedGameBonus with the bonus type and the
 * button's transform.
 */
namespace ShadowPuzzles.UI.Components
{
	using System;
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;

	using SyroLio.Core;
	using SyroLio.UI;
	using SyroLio.UI.Atlas;

	using ShadowPuzzles.Domain.GameBonuses;
	using ShadowPuzzles.UI.Game;

	public sealed class BonusesPanelController : MGComponentWithModel<AppModel>
	{
		public event Action< GameBonusType, Transform > ClickedGameBonus;

		[SerializeField]
		private List< ExtendedButton > _lstBtnBonusesForTwoBonuses;
		[SerializeField]
		private List< ExtendedImage > _lstImgBonusesForTwoBonuses;
		[SerializeField]
		private List<Image> _lstImgBuyForTwoBonuses;
		[SerializeField]
		private GameObject _parentForTwoBonusesElements;

		[SerializeField]
		private List< ExtendedButton > _lstBtnBonusesStandart;
		[SerializeField]
		private List< ExtendedImage > _lstImgBonusesStandart;
		[SerializeField]
		private List<Image> _lstImgBuyStandart;
		[SerializeField]
		private GameObject _parentForBonusesStandart;

		/// <summary>
		/// Active layout lists chosen in OnApplyModel and null until then; slots are matched by
		/// index with the game's bonus array, so the image lists and that array need at least as
		/// many entries as the button list.
		/// </summary>
		private List< ExtendedButton > LstBtnBonuses;
		private List< ExtendedImage > LstImgBonuses;
		private List<Image> LstImgBuy;

		private const string kTextBonusAmount = "x{0}";

		/// <summary>
		/// Write-only, and it applies to the buttons of both layouts whether active or not.
		/// </summary>
		public bool Interactable
		{
			set
			{
				this._lstBtnBonusesStandart.ForEach( ( ExtendedButton button ) => { button.interactable = value; } );
				this._lstBtnBonusesForTwoBonuses.ForEach( ( ExtendedButton button ) => { button.interactable = value; } );
			}
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			Subscribtion( false );
		}

		private void Subscribtion( bool subscribe )
		{
			// Does nothing before a model has been applied.
			if( LstBtnBonuses != null )
			{
				for( int i = 0 ; i < LstBtnBonuses.Count ; i++ )
				{
					if( subscribe )
					{
						// Copies the loop counter so each lambda captures its own index instead of
						// the final value.
						int index = i;
						LstBtnBonuses[ i ].onClick.AddListener( () => { OnGameBonusClick( index ); } );
					}
					else
					{
						// Removes every listener on the button, including any added outside this
						// class.
						LstBtnBonuses[ i ].onClick.RemoveAllListeners();
					}
				}
			}
		}

		private void OnGameBonusClick( int index )
		{
			SoundManager.Instance.PlayTapEffect();
			ActionUtils.SafeInvoke( ClickedGameBonus, GetBonusTypeForIndex( index ), LstBtnBonuses[ index ].transform );
		}

		protected override void OnApplyModel(AppModel model)
		{
			base.OnApplyModel(model);

			if( model != null )
			{
				bool needTwoBonuses = AppConfig.GameBonuses.GetBonusesForGame( model.CurrentGameType ).Length == 2;

				_parentForTwoBonusesElements.gameObject.SetActive( needTwoBonuses );
				_parentForBonusesStandart.gameObject.SetActive( !needTwoBonuses );

				LstBtnBonuses = needTwoBonuses ? _lstBtnBonusesForTwoBonuses : _lstBtnBonusesStandart;
				LstImgBonuses = needTwoBonuses ? _lstImgBonusesForTwoBonuses : _lstImgBonusesStandart;
				LstImgBuy = needTwoBonuses ? _lstImgBuyForTwoBonuses : _lstImgBuyStandart;

				// Clearing before adding stops a reapplied model from stacking duplicate click
				// handlers; both calls act only on the newly chosen layout.
				Subscribtion( false );
				Subscribtion( true );
			}
		}

		protected override void OnModelChanged(AppModel model)
		{
			// Relies on OnApplyModel having run first, since LstBtnBonuses is null until then.
			for( int i = 0 ; i < LstBtnBonuses.Count ; i++ )
			{
				GameBonusType bonusType = GetBonusTypeForIndex( i );

				int countBonus = Model.Player.GameBonuses[ bonusType ];

				// The sprite depends on whether the current scene controller is the game scene or
				// the map.
				string imageName = UIManager.CurrentSceneController is GameSceneController
					? AppConfig.GameBonuses.GetSpriteForBonusInGame( bonusType )
					: AppConfig.GameBonuses.GetSpriteForBonusInMap( bonusType );

				LstImgBonuses[ i ].SetSprite( imageName );
				// Example: a count of 3 shows "x3", while a count of 0 shows an empty label and
				// the buy marker instead.
				LstBtnBonuses[ i ].Label.text = countBonus == 0 ? string.Empty : string.Format( kTextBonusAmount , countBonus );
				LstImgBuy[ i ].gameObject.SetActive( countBonus == 0 );
				// A slot stays hidden until the current level number reaches that bonus's
				// MinLevelForUse.
				LstBtnBonuses[i].gameObject.SetActive( Model.CurrentLevel.LevelNumber >= AppConfig.GameBonuses.GetInfo(bonusType).MinLevelForUse );
			}
		}

		private GameBonusType GetBonusTypeForIndex( int index )
		{
			return AppConfig.GameBonuses.GetBonusesForGame( Model.CurrentGameType )[ index ];
		}
	}
}
