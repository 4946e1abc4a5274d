/*
 * Static pass-through from the game's advertising code to the Prime31 AdMob Android plugin; each
 * method forwards its arguments unchanged and returns the plugin's result.
 */
namespace ShadowPuzzles.UI.AdMobe
{
	using UnityEngine;

	public static class AdMobeAdapter
	{
		public static void requestInterstital(string interstitialUnitId)
		{
			Prime31.AdMobAndroid.requestInterstital(interstitialUnitId);
		}

		public static void setTestDevices(string[] deviceIds)
		{
			Prime31.AdMobAndroid.setTestDevices(deviceIds);
		}

		public static void CreateBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			Prime31.AdMobAndroid.createBanner(unitId, type, placement);
		}

		public static void DisplayInterstital()
		{
			Prime31.AdMobAndroid.displayInterstital();
		}

		/// <summary>
		/// Used by the interstitial command to show a preloaded ad without sending another request.
		/// </summary>
		public static bool IsInterstitialAdReady()
		{
			return Prime31.AdMobAndroid.isInterstitalReady();
		}

		public static void DestroyBunner()
		{
			Prime31.AdMobAndroid.destroyBanner();
		}
	}
}
