// Stands in for Prime31's ChartboostAndroidManager: its events, which the stand-in never raises since no ad is ever cached.
using System;

namespace Prime31
{
#pragma warning disable 67
	public static class ChartboostAndroidManager
	{
		/// <summary>
		/// These are never raised in this stub; Prime31's plugin raises them.
		/// </summary>
		public static event Action<string> didCacheInterstitialEvent;

		public static event Action<string, string> didFailToCacheInterstitialEvent;

		public static event Action<string, string> didFinishInterstitialEvent;

		public static event Action<string> didCacheMoreAppsEvent;

		public static event Action<string, string> didFailToCacheMoreAppsEvent;

		public static event Action<string, string> didFinishMoreAppsEvent;

		public static event Action<string> didCacheRewardedVideoEvent;

		public static event Action<string, string> didFailToLoadRewardedVideoEvent;

		public static event Action<string, string> didFinishRewardedVideoEvent;

		public static event Action<int> didCompleteRewardedVideoEvent;

		public static event Action<string> didFailToLoadUrlEvent;
	}
#pragma warning restore 67
}
