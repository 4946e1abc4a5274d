/*
 * Shows an AdMob ad as a state command: args[0] chooses interstitial or banner and args[1] is the
 * unit id, while banners also take an int-coded ad type and placement in args[2] and args[3]. A
 * blocker covers the UI, and manager events stay subscribed from start until resources are
 * released. An interstitial finishes when it is displayed, when loading fails, or as a failure
 * after the 3-second timeout. A banner finishes successfully right after it is created.
 */
using ShadowPuzzles.UI.AdMobe;
namespace ShadowPuzzles.UI.AdMobe
{
	using UnityEngine;
	using SyroLio.Core;
	using SyroLio.UI;

	[Singletone]
	public sealed class ShowAdMobeAdvertisingCommand : StateCommand
	{
		private string _unitId;
		/// <summary>
		/// Set once an interstitial is shown; it stops a second display and tells the timeout
		/// whether loading succeeded.
		/// </summary>
		private bool _isLoadedADV;

		private const float kMaxTimeForAdvertisingLoading = 3.0f;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			MonoLog.Log(MonoLogChannel.Advertising, "ShowAdMobeAdvertising");

			_isLoadedADV = false;
			Subscription(true);
			UIManager.ShowBlocker(true);

			// Args are cast directly, so a missing entry or a wrong type throws after the blocker
			// is already shown.
			var isInterstitial = (bool)args[0];

			_unitId = (string)args[1];

			if (isInterstitial)
			{
				if(AdMobeAdapter.IsInterstitialAdReady())
				{
					// A preloaded ad goes through the same handler that a later load event would
					// use, so the guard flag is set on either path.
					OnInterstitialDidReceiveAdEvent();
				}
				else
				{
					AdMobeAdapter.requestInterstital(_unitId);
				}

				ScheduleUpdate(kMaxTimeForAdvertisingLoading, false);
			}
			else
			{
				// Ad type and placement arrive as boxed int values and are converted to the plugin
				// enums.
				var adMobeAndroidAd = (AdMobAndroidAd)(int)args[2];
				var adMobeAdPlacement = (AdMobAdPlacement)(int)args[3];

				AdMobeAdapter.CreateBanner(_unitId, adMobeAndroidAd, adMobeAdPlacement);

				FinishCommand(true);
			}
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			UIManager.HideBlocker();
			Subscription(false);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			// Runs kMaxTimeForAdvertisingLoading seconds after start; if no interstitial has been
			// shown by then, the command fails.
			if (!_isLoadedADV)
			{
				FinishCommand(false);
			}
		}

		private void Subscription(bool on)
		{
			if (on)
			{
				AdMobeManagerAdapter.InterstitialDidReceiveAdEvent += OnInterstitialDidReceiveAdEvent;
				AdMobeManagerAdapter.InterstitialFailedToReceiveAdEvent += OnInterstitialFailedToReceiveAdEvent;
				AdMobeManagerAdapter.AdViewDidReceiveAdEvent += OnAdViewDidReceiveAdEvent;
				AdMobeManagerAdapter.AdViewFailedToReceiveAdEvent += OnAdViewFailedToReceiveAdEvent;
			}
			else
			{
				AdMobeManagerAdapter.InterstitialDidReceiveAdEvent -= OnInterstitialDidReceiveAdEvent;
				AdMobeManagerAdapter.InterstitialFailedToReceiveAdEvent -= OnInterstitialFailedToReceiveAdEvent;
				AdMobeManagerAdapter.AdViewDidReceiveAdEvent -= OnAdViewDidReceiveAdEvent;
				AdMobeManagerAdapter.AdViewFailedToReceiveAdEvent -= OnAdViewFailedToReceiveAdEvent;
			}
		}

		private void OnInterstitialDidReceiveAdEvent()
		{
			if(_isLoadedADV)
			{
				return;
			}

			_isLoadedADV = true;

			MonoLog.Log(MonoLogChannel.AdMobe, "OnInterstitialDidReceiveAdEvent: " + _unitId);

			AdMobeAdapter.DisplayInterstital();

			FinishCommand(true);
		}

		private void OnInterstitialFailedToReceiveAdEvent(string error)
		{
			MonoLog.Log(MonoLogChannel.AdMobe, "OnInterstitialFailedToReceiveAdEvent: " + error);
			FinishCommand(false);
		}

		private void OnAdViewDidReceiveAdEvent()
		{
			MonoLog.Log(MonoLogChannel.AdMobe, "OnAdViewDidReceiveAdEvent: " + _unitId);
			FinishCommand(true);
		}

		private void OnAdViewFailedToReceiveAdEvent(string error)
		{
			MonoLog.Log(MonoLogChannel.AdMobe, "AdViewFailedToReceiveAdEvent: " + error);
			FinishCommand(false);
		}
	}
}
