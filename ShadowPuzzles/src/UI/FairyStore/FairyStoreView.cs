/*
 * Redraws the store screen from FairyStoreModel whenever the model reports a change. It sets the
 * shown costume, the lock overlay and text, which of Buy and Activate appear, whether the arrows
 * are active, and the price. A costume counts as locked only when it is not bought and the player
 * has not reached its unlock level. Buy appears for costumes that are not bought but reachable,
 * and Activate for bought ones not in use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SyroLio.Extentions;
using SyroLio.UI;
using Sources.ShadowPuzzles.Domain;
using ShadowPuzzles.UI.FairyStore.Components;
using ShadowPuzzles;


namespace ShadowPuzzles.UI.FairyStore
{
	public class FairyStoreView : MGComponentWithModel<FairyStoreModel>
	{
		private const string kTextUnlockInEpisode = "Unlocked in {0} Episode";

		public FairyStoreItem MainItem;
		public Button BtnBuy;
		public Button BtnActivate;
		public Button BtnArrowNext;
		public Button BtnArrowPrevious;
		public Image ImgUsed;
		[SerializeField]
		private Text _txtPrice;
		[SerializeField]
		private Image _imgLock;
		[SerializeField]
		Text _txtLock;
#pragma warning restore 0649

		#region MGComponentWithModel implementation

		protected override void OnModelChanged(FairyStoreModel model)
		{
			MainItem.FairySkin = model.CurrentSkin;

			bool isCurrItemLocked = model.IsCurrentCostumeNotBought && !model.IsCanBuy;
			_imgLock.gameObject.SetActive(isCurrItemLocked);
			MainItem.IsLocked = isCurrItemLocked;
			_txtLock.text = isCurrItemLocked ? string.Format(kTextUnlockInEpisode, AppConfig.Map.GetEpisodeNameBySkin(model.CurrentSkin)) : string.Empty;

			ImgUsed.gameObject.SetActive(false);
			BtnActivate.gameObject.SetActive(!model.IsCurrentCostumeUsed && !model.IsCurrentCostumeNotBought);
			BtnBuy.gameObject.SetActive(model.IsCurrentCostumeNotBought && model.IsCanBuy);

			// The arrow bounds treat the enum values as indices 0..N-1. With four values, index 3
			// disables next and index 0 disables previous.
			bool IsNeedActivateArrowNext = (int)model.CurrentSkin < Enum.GetValues(typeof(FairyCostume)).Length - 1;
			bool IsNeedActivateArrowPrevious = (int)model.CurrentSkin > 0;

			// Animate only when the state flips, so repeated redraws do not restart the tween.
			if (BtnArrowNext.enabled != IsNeedActivateArrowNext)
			{
				PlayButtonAnim(BtnArrowNext, IsNeedActivateArrowNext);
			}

			if (BtnArrowPrevious.enabled != IsNeedActivateArrowPrevious)
			{
				PlayButtonAnim(BtnArrowPrevious, IsNeedActivateArrowPrevious);
			}

			_txtPrice.text = AppConfig.Purchases.GetFairySkinPrice(model.CurrentSkin).ToString();
		}

		#endregion

		#region Methods

		private void PlayButtonAnim(Button button, bool isNeedActivate)
		{
			// Stopping first keeps an unfinished tween from overriding the new scale. An x scale
			// of 0 hides the arrow, and enabled false stops clicks and blocks swipes in
			// FairyStoreReadyState.
			iTween.Stop(button.gameObject);
			button.enabled = isNeedActivate;
			iTweenExtensions.ScaleTo(button.gameObject, new Vector3(isNeedActivate ? 1 : 0, 1, 1), 0.3f, 0f, iTween.EaseType.easeInExpo);
		}

		#endregion
	}
}
