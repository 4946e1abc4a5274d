/*
 * Exposes static events for banner and interstitial load success or failure, each raised by a
 * private method through ActionUtils.SafeInvoke; the failure events carry the error string.
 */
namespace ShadowPuzzles.UI.AdMobe
{
	using System;
	using UnityEngine;

	public static class AdMobeManagerAdapter
	{
		/// <summary>
		/// Static events keep their handlers referenced, so subscribers such as the show command
		/// remove them when released.
		/// </summary>
		public static event Action AdViewDidReceiveAdEvent;

		public static event Action<string> AdViewFailedToReceiveAdEvent;

		public static event Action InterstitialDidReceiveAdEvent;

		public static event Action<string> InterstitialFailedToReceiveAdEvent;

		private static void OnAdViewDidReceiveAdEvent()
		{
			ActionUtils.SafeInvoke(AdViewDidReceiveAdEvent);
		}

		private static void OnAdViewFailedToReceiveAdEvent(string error)
		{
			ActionUtils.SafeInvoke(AdViewFailedToReceiveAdEvent, error);
		}

		private static void OnInterstitialDidReceiveAdEvent()
		{
			ActionUtils.SafeInvoke(InterstitialDidReceiveAdEvent);
		}

		private static void OnInterstitialFailedToReceiveAdEvent(string error)
		{
			ActionUtils.SafeInvoke(InterstitialFailedToReceiveAdEvent, error);
		}
	}
}
