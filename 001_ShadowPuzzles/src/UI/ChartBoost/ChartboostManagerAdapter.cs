namespace ShadowPuzzles.UI.ChartBoost
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Republishes the Prime31 Chartboost manager events under static events of its own.
	/// </summary>
	public static class ChartboostManagerAdapter
	{
		public static event Action<string> didCacheInterstitialEvent;

		public static event Action<string, string> didFailToCacheInterstitialEvent;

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

		public static event Action<string> didFailToLoadUrlEvent;

		/// <summary>
		/// Runs once on first use of this class. It starts the plugin manager and hooks every
		/// plugin event, so events before that first use are not forwarded.
		/// </summary>
		static ChartboostManagerAdapter()
		{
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
		private static void OnCacheInterstitialEvent(string arg1)
		{
			if (didCacheInterstitialEvent != null)
			{
				didCacheInterstitialEvent.Invoke(arg1);
			}
		}

		private static void OnFailToCacheInterstitialEvent(string arg1, string arg2)
		{
			if (didFailToCacheInterstitialEvent != null)
			{
				didFailToCacheInterstitialEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnFinishInterstitialEvent(string arg1, string arg2)
		{
			if (didFinishInterstitialEvent != null)
			{
				didFinishInterstitialEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnCacheMoreAppsEvent(string arg1)
		{
			if (didCacheMoreAppsEvent != null)
			{
				didCacheMoreAppsEvent.Invoke(arg1);
			}
		}

		private static void OnFailToCacheMoreAppsEvent(string arg1, string arg2)
		{
			if (didFailToCacheMoreAppsEvent != null)
			{
				didFailToCacheMoreAppsEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnFinishMoreAppsEvent(string arg1, string arg2)
		{
			if (didFinishMoreAppsEvent != null)
			{
				didFinishMoreAppsEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnCacheRewardedVideoEvent(string arg1)
		{
			if (didCacheRewardedVideoEvent != null)
			{
				didCacheRewardedVideoEvent.Invoke(arg1);
			}
		}

		/// <summary>
		/// Both strings are logged to the Unity console before forwarding.
		/// </summary>
		private static void OnFailToLoadRewardedVideoEvent(string arg1, string arg2)
		{
			Debug.Log(arg1);
			Debug.Log(arg2);
			if (didFailToLoadRewardedVideoEvent != null)
			{
				didFailToLoadRewardedVideoEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnFinishRewardedVideoEvent(string arg1, string arg2)
		{
			if (didFinishRewardedVideoEvent != null)
			{
				didFinishRewardedVideoEvent.Invoke(arg1, arg2);
			}
		}

		private static void OnCompleteRewardedVideoEvent(int arg1)
		{
			if (didCompleteRewardedVideoEvent != null)
			{
				didCompleteRewardedVideoEvent.Invoke(arg1);
			}
		}

		private static void OnFailToLoadUrlEvent(string arg1)
		{
			if (didFailToLoadUrlEvent != null)
			{
				didFailToLoadUrlEvent.Invoke(arg1);
			}
		}
	}
}
