/*
 * Shows the map's lives panel from AppModel. While lives are below AppConfig.Game.MaxLives, the
 * not-full image and respawn countdown show; otherwise only the full-lives text shows. The
 * countdown is set from the player's stored seconds when a model is applied, then updated by
 * AppController's TimeLeftForLiveRespawnChanged event. That event is subscribed in OnStart and
 * unsubscribed in OnReleaseResources.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Unit;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Map
{
	public sealed class MapView : MGComponentWithModel<AppModel>
	{
		/// <summary>
		/// The second value is padded to two digits, so minutes 2 and seconds 5 read "2:05".
		/// </summary>
		const string kTextTimeForLiveRespawnLeft = "{0}:{1:00}";

		public Button BtnToShop;
		public FairyUnitController Fairy;
		public Image ImgStoreMessage;

		[SerializeField]
		Image _imgNotFullLives;
		[SerializeField]
		Text _txtFullLives;
		[SerializeField]
		Text _txtTimeLeftForLiveRespawning;

		protected override void OnStart()
		{
			base.OnStart();
			AppController.Instance.TimeLeftForLiveRespawnChanged += this.OnTimeLeftForLiveRespawnChanged;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			AppController.Instance.TimeLeftForLiveRespawnChanged -= this.OnTimeLeftForLiveRespawnChanged;
		}

		protected override void OnApplyModel(AppModel model)
		{
			base.OnApplyModel(model);
			// A null model leaves the countdown text unchanged.
			if(model != null)
				OnTimeLeftForLiveRespawnChanged(model.Player.TimeLeftToNextLiveRespawningInSecond);
		}

		protected override void OnModelChanged(AppModel model)
		{
			bool isFullLives = model.Player.Lives >= AppConfig.Game.MaxLives;
			_imgNotFullLives.gameObject.SetActive(!isFullLives);
			_txtFullLives.gameObject.SetActive(isFullLives);
			_txtTimeLeftForLiveRespawning.gameObject.SetActive(!isFullLives);
		}

		void OnTimeLeftForLiveRespawnChanged(int timeInSec)
		{
			_txtTimeLeftForLiveRespawning.text = string.Format(kTextTimeForLiveRespawnLeft, DateUtils.SecondToMinute(timeInSec), DateUtils.SecondRemnant(timeInSec));
		}
	}
}
