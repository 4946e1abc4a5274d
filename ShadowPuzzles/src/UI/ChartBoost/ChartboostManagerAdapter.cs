/*
 * Bridges the Prime31 Chartboost Android manager to the rest of the game. The static constructor
 * initializes the manager and attaches one private handler to each of the eleven plugin events,
 * and each handler re-raises the matching public static event with the same arguments. Callers
 * such as the show command subscribe here rather than to the plugin. Subscribing touches the
 * class, so the first subscription is what triggers the hookup. No handler is ever detached from
 * the plugin, so forwarding lasts for the rest of the app's life.
 */
namespace ShadowPuzzles.UI.ChartBoost
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Republishes the Prime31 Chartboost manager events under static events of its own.
	/// </summary>
	public static class ChartboostManagerAdapter
	{
		/// <summary>
		/// Raised with the location that finished caching; the show command uses it to display an
		/// interstitial that was not yet cached.
		/// </summary>
		public static event Action<string> didCacheInterstitialEvent;

		/// <summary>
		/// The second string is the plugin's error text, passed through unchanged.
		/// </summary>
		public static event Action<string, string> didFailToCacheInterstitialEvent;

		/// <summary>
		/// The show command treats this event as the successful end of an interstitial.
		/// </summary>
		public static event Action<string, string> didFinishInterstitialEvent;

		public static event Action<string> didCacheMoreAppsEvent;

		public static event Action<string, string> didFailToCacheMoreAppsEvent;

		public static event Action<string, string> didFinishMoreAppsEvent;

		public static event Action<string> didCacheRewardedVideoEvent;

		public static event Action<string, string> didFailToLoadRewardedVideoEvent;

		public static event Action<string, string> didFinishRewardedVideoEvent;

		/// <summary>
		/// Carries the reward as an int.
		/// </summary>
		public static event Action<int> didCompleteRewardedVideoEvent;

		/// <summary>
		/// Raised with the URL that failed to load.
		/// </summary>
		public static event Action<string> didFailToLoadUrlEvent;

		/// <summary>
		/// Runs once on first use of this class. It starts the plugin manager and hooks every
		/// plugin event, so events before that first use are not forwarded.
		/// </summary>
		static ChartboostManagerAdapter()
		{
			// The manager is initialized before any handler is attached, and all eleven hooks are
			// added in this one pass.
			Prime31.AbstractManager.initialize(typeof(Prime31.ChartboostAndroidManager));
			Prime31.ChartboostAndroidManager.didCacheInterstitialEvent += OnCacheInterstitialEvent;
			Prime31.ChartboostAndroidManager.didFailToCacheInterstitialEvent += OnFailToCacheInterstitialEvent;
			Prime31.ChartboostAndroidManager.didFinishInterstitialEvent += OnFinishInterstitialEvent;
			Prime31.ChartboostAndroidManager.didCacheMoreAppsEvent += OnCacheMoreAppsEvent;
			Prime31.ChartboostAndroidManager.didFailToCacheMoreAppsEvent += OnFailToCacheMoreAppsEvent;
			Prime31.ChartboostAndroidManager.didFinishMoreAppsEvent += OnFinishMoreAppsEvent;
			Prime31.ChartboostAndroidManager.didCacheRewardedVideoEvent += OnCacheRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += OnFailToLoadRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didFinishRewardedVideoEvent += OnFinishRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didCompleteRewardedVideoEvent += OnCompleteRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didFailToLoadUrlEvent += OnFailToLoadUrlEvent;
		}

		/// <summary>
		/// Each handler forwards only when someone is subscribed, because invoking a null event
		/// would throw.
		/// </summary>
		private static void OnCacheInterstitialEvent(string location)
		{
			if (didCacheInterstitialEvent != null)
			{
				didCacheInterstitialEvent.Invoke(location);
			}
		}

		private static void OnFailToCacheInterstitialEvent(string location, string error)
		{
			if (didFailToCacheInterstitialEvent != null)
			{
				didFailToCacheInterstitialEvent.Invoke(location, error);
			}
		}

		/// <summary>
		/// The reason string is forwarded as is, with no check of its value.
		/// </summary>
		private static void OnFinishInterstitialEvent(string location, string reason)
		{
			if (didFinishInterstitialEvent != null)
			{
				didFinishInterstitialEvent.Invoke(location, reason);
			}
		}

		private static void OnCacheMoreAppsEvent(string location)
		{
			if (didCacheMoreAppsEvent != null)
			{
				didCacheMoreAppsEvent.Invoke(location);
			}
		}

		private static void OnFailToCacheMoreAppsEvent(string location, string error)
		{
			if (didFailToCacheMoreAppsEvent != null)
			{
				didFailToCacheMoreAppsEvent.Invoke(location, error);
			}
		}

		private static void OnFinishMoreAppsEvent(string location, string reason)
		{
			if (didFinishMoreAppsEvent != null)
			{
				didFinishMoreAppsEvent.Invoke(location, reason);
			}
		}

		/// <summary>
		/// A cache event here makes the show command display the rewarded video, unless it has
		/// already done so.
		/// </summary>
		private static void OnCacheRewardedVideoEvent(string location)
		{
			if (didCacheRewardedVideoEvent != null)
			{
				didCacheRewardedVideoEvent.Invoke(location);
			}
		}

		/// <summary>
		/// Both strings are logged to the Unity console before forwarding.
		/// </summary>
		private static void OnFailToLoadRewardedVideoEvent(string location, string error)
		{
			Debug.Log(location);
			Debug.Log(error);
			// The logging above runs whether or not anyone is subscribed.
			if (didFailToLoadRewardedVideoEvent != null)
			{
				didFailToLoadRewardedVideoEvent.Invoke(location, error);
			}
		}

		private static void OnFinishRewardedVideoEvent(string location, string reason)
		{
			if (didFinishRewardedVideoEvent != null)
			{
				didFinishRewardedVideoEvent.Invoke(location, reason);
			}
		}

		/// <summary>
		/// The reward is forwarded unchanged; the show command only logs it and finishes.
		/// </summary>
		private static void OnCompleteRewardedVideoEvent(int reward)
		{
			if (didCompleteRewardedVideoEvent != null)
			{
				didCompleteRewardedVideoEvent.Invoke(reward);
			}
		}

		/// <summary>
		/// Takes a single URL string, unlike the location-based handlers above.
		/// </summary>
		private static void OnFailToLoadUrlEvent(string url)
		{
			if (didFailToLoadUrlEvent != null)
			{
				didFailToLoadUrlEvent.Invoke(url);
			}
		}
	}
}
