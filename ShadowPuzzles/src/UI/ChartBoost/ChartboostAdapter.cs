/*
 * Static pass-through to the Prime31 Chartboost Android plugin, grouped into cache, has-cached and
 * show calls for interstitials, more-apps pages and rewarded videos. The show command checks the
 * has-cached call first. It then shows the ad at once or requests it and waits for a manager
 * event.
 */
namespace ShadowPuzzles.UI.ChartBoost
{
	using UnityEngine;

	public static class ChartboostAdapter
	{
		/// <summary>
		/// Passes the first-session interstitial flag, true by default, unchanged to the plugin.
		/// </summary>
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession = true)
		{
			Prime31.ChartboostAndroid.init(appId, appSignature, shouldRequestInterstitialsInFirstSession);
		}

		public static void cacheInterstitial(string location)
		{
			Prime31.ChartboostAndroid.cacheInterstitial(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return Prime31.ChartboostAndroid.hasCachedInterstitial(location);
		}

		public static void showInterstitial(string location)
		{
			Prime31.ChartboostAndroid.showInterstitial(location);
		}

		/// <summary>
		/// The more-apps and rewarded-video calls default their location to the literal "None",
		/// while the interstitial calls require a location.
		/// </summary>
		public static void cacheMoreApps(string location = "None")
		{
			Prime31.ChartboostAndroid.cacheMoreApps(location);
		}

		public static bool hasCachedMoreApps(string location = "None")
		{
			return Prime31.ChartboostAndroid.hasCachedMoreApps(location);
		}

		public static void showMoreApps(string location = "None")
		{
			Prime31.ChartboostAndroid.showMoreApps(location);
		}

		public static void cacheRewardedVideo(string location = "None")
		{
			Prime31.ChartboostAndroid.cacheRewardedVideo(location);
		}

		public static bool hasCachedRewardedVideo(string location = "None")
		{
			return Prime31.ChartboostAndroid.hasCachedRewardedVideo(location);
		}

		public static void showRewardedVideo(string location = "None")
		{
			Prime31.ChartboostAndroid.showRewardedVideo(location);
		}
	}
}
