/*
 * Shows a Chartboost interstitial, rewarded video or more-apps page as a state command, reporting
 * the outcome through FinishCommand and ErrorResult. args[0] is an int-coded AdvertisingType and
 * args[1] the location. Start raises a blocker and subscribes to ChartboostManagerAdapter events;
 * release hides the blocker and unsubscribes. A cached ad is shown at once, otherwise the command
 * requests it and waits for a manager event. A 3-second timer fails the command if nothing was
 * shown.
 */
using ShadowPuzzles.UI.ChartBoost;
namespace ShadowPuzzles.UI.ChartBoost
{
	using UnityEngine;

	using SyroLio.Core;
	using SyroLio.UI;

	[Singletone]
	public sealed class ShowChartBoostAdvertisingCommand : StateCommand
	{
		/// <summary>
		/// Message for the caller, set by the timeout and by several handlers; it is not cleared in
		/// OnStart, so it keeps the last value set.
		/// </summary>
		public string ErrorResult { get; private set; }

		private string _location;
		/// <summary>
		/// Reset in OnStart, since the [Singletone] command is reused.
		/// </summary>
		private bool _isLoadedADV;

		private const float kMaxTimeForAdvertisingLoading = 3.0f;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			MonoLog.Log(MonoLogChannel.Advertising, "ShowChartboostAdvertising");

			// Any other type value skips all three branches, so only the timeout ends the command,
			// as a failure.
			var adType = (AdvertisingType)(int)args[0];

			_location = (string)args[1];
			_isLoadedADV = false;

			Subscription(true);

			UIManager.ShowBlocker(true);

			if(adType == AdvertisingType.Interstitial)
			{
				// A cached ad goes through the same handler as the later cache event, so
				// _isLoadedADV is set on either path.
				if (ChartboostAdapter.hasCachedInterstitial(_location))
				{
					OnDidCacheInterstitialEvent(_location);
				}
				else
				{
					ChartboostAdapter.cacheInterstitial(_location);
				}
			}
			else if(adType == AdvertisingType.Video)
			{
				if (ChartboostAdapter.hasCachedRewardedVideo(_location))
				{
					OnDidCacheRewardedVideoEvent(_location);
				}
				else
				{
					ChartboostAdapter.cacheRewardedVideo(_location);
				}
			}
			else if(adType == AdvertisingType.MoreApps)
			{
				if (ChartboostAdapter.hasCachedMoreApps(_location))
				{
					OnDidCacheMoreAppsEvent(_location);
				}
				else
				{
					// An uncached more-apps page is shown directly rather than cached first; the
					// command then waits for a finish, failure or cache event.
					ChartboostAdapter.showMoreApps(_location);
				}
			}

			// The timer starts for every type and fails the command only while _isLoadedADV is
			// still false.
			ScheduleUpdate(kMaxTimeForAdvertisingLoading, false);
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

			if (!_isLoadedADV)
			{
				ErrorResult = "Cannot find video for this region. Try latter";
				FinishCommand(false);
			}
		}

		/// <summary>
		/// Adds and removes the same ten handlers, so each run of the reused command leaves the
		/// static events as it found them.
		/// </summary>
		private void Subscription(bool on)
		{
			if(on)
			{
				ChartboostManagerAdapter.didFailToCacheInterstitialEvent += OnDidFailToLoadInterstitialEvent;
				ChartboostManagerAdapter.didFinishInterstitialEvent += OnDidFinishInterstitialEvent;
				ChartboostManagerAdapter.didCacheInterstitialEvent += OnDidCacheInterstitialEvent;

				ChartboostManagerAdapter.didFailToLoadRewardedVideoEvent += OnDidFailToLoadRewardedVideoEvent;
				ChartboostManagerAdapter.didFinishRewardedVideoEvent += OnDidFinishRewardedVideoEvent;
				ChartboostManagerAdapter.didCompleteRewardedVideoEvent += OnDidCompleteRewardedVideoEvent;
				ChartboostManagerAdapter.didCacheRewardedVideoEvent += OnDidCacheRewardedVideoEvent;

				ChartboostManagerAdapter.didCacheMoreAppsEvent += OnDidCacheMoreAppsEvent;
				ChartboostManagerAdapter.didFailToCacheMoreAppsEvent += OnDidFailToLoadMoreAppsEvent;
				ChartboostManagerAdapter.didFinishMoreAppsEvent += OnDidFinishMoreAppsEvent;
			}
			else
			{
				ChartboostManagerAdapter.didFailToCacheInterstitialEvent -= OnDidFailToLoadInterstitialEvent;
				ChartboostManagerAdapter.didFinishInterstitialEvent -= OnDidFinishInterstitialEvent;
				ChartboostManagerAdapter.didCacheInterstitialEvent -= OnDidCacheInterstitialEvent;

				ChartboostManagerAdapter.didFailToLoadRewardedVideoEvent -= OnDidFailToLoadRewardedVideoEvent;
				ChartboostManagerAdapter.didFinishRewardedVideoEvent -= OnDidFinishRewardedVideoEvent;
				ChartboostManagerAdapter.didCompleteRewardedVideoEvent -= OnDidCompleteRewardedVideoEvent;
				ChartboostManagerAdapter.didCacheRewardedVideoEvent -= OnDidCacheRewardedVideoEvent;

				ChartboostManagerAdapter.didCacheMoreAppsEvent -= OnDidCacheMoreAppsEvent;
				ChartboostManagerAdapter.didFailToCacheMoreAppsEvent -= OnDidFailToLoadMoreAppsEvent;
				ChartboostManagerAdapter.didFinishMoreAppsEvent -= OnDidFinishMoreAppsEvent;
			}
		}

		/// <summary>
		/// Ignores repeated cache events once an ad has been shown, and shows at the stored
		/// _location rather than the event's location.
		/// </summary>
		private void OnDidCacheInterstitialEvent(string location)
		{
			if(_isLoadedADV)
			{
				return;
			}

			_isLoadedADV = true;

			MonoLog.Log(MonoLogChannel.Chartboost, "didCacheInterstitialEvent: " + location);

			ChartboostAdapter.showInterstitial(_location);
		}

		/// <summary>
		/// An interstitial load failure finishes as failed but, unlike the video and more-apps
		/// failures, leaves ErrorResult unchanged.
		/// </summary>
		private void OnDidFailToLoadInterstitialEvent(string location, string error)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFailToLoadInterstitialEvent: " + location + ", error: " + error);
			FinishCommand(false);
		}

		/// <summary>
		/// Dismissal counts as success yet stores the no-ads message, so a caller reading
		/// ErrorResult after success sees that text.
		/// </summary>
		private void OnDidFinishInterstitialEvent(string location, string reason)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFinishInterstitialEvent. Location: " + location + ", reason: " + reason);
			ErrorResult = "Sorry, there is no available Ads at this time. Please try again later";
			FinishCommand(true);
		}

		/// <summary>
		/// Same guard as the interstitial handler: only the first cache event shows the more-apps
		/// page.
		/// </summary>
		private void OnDidCacheMoreAppsEvent(string location)
		{
			if(_isLoadedADV)
			{
				return;
			}

			_isLoadedADV = true;

			MonoLog.Log(MonoLogChannel.Chartboost, "didCacheMoreAppsEvent: " + location);

			ChartboostAdapter.showMoreApps(_location);
		}

		private void OnDidFailToLoadMoreAppsEvent(string location, string error)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFailToLoadMoreAppsEvent: " + location + ", error: " + error);
			ErrorResult = "Sorry, there is no available Ads at this time. Please try again later";
			FinishCommand(false);
		}

		private void OnDidFinishMoreAppsEvent(string location, string reason)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFinishMoreAppsEvent. Location: " + location + ", reason: " + reason);
			FinishCommand(true);
		}

		/// <summary>
		/// Same guard for rewarded video; a video already cached at start arrives here straight
		/// from OnStart.
		/// </summary>
		private void OnDidCacheRewardedVideoEvent(string location)
		{
			if(_isLoadedADV)
			{
				return;
			}

			_isLoadedADV = true;

			MonoLog.Log(MonoLogChannel.Chartboost, "didCacheRewardedVideoEvent: " + location);

			ChartboostAdapter.showRewardedVideo(_location);
		}

		private void OnDidFailToLoadRewardedVideoEvent(string location, string error)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFailToLoadRewardedVideoEvent: " + location + ", error: " + error);
			ErrorResult = "Sorry, there is no available Ads at this time. Please try again later";
			FinishCommand(false);
		}

		private void OnDidFinishRewardedVideoEvent(string location, string reason)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didFinishRewardedVideoEvent. Location: " + location + ", reason: " + reason);
			FinishCommand(true);
		}

		/// <summary>
		/// Either this or the finish event ends the command as a success; the reward value is only
		/// logged.
		/// </summary>
		private void OnDidCompleteRewardedVideoEvent(int reward)
		{
			MonoLog.Log(MonoLogChannel.Chartboost, "didCompleteRewardedVideoEvent. Reward: " + reward);
			FinishCommand(true);
		}
	}
}
