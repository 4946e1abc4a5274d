// Stands in for Prime31's AdMobAndroid: no interstitial is ever ready and no banner is shown.
namespace Prime31
{
	public static class AdMobAndroid
	{
		public static void requestInterstital(string unitId)
		{
		}

		public static void setTestDevices(string[] testDevices)
		{
		}

		public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
		}

		public static void displayInterstital()
		{
		}

		public static bool isInterstitalReady()
		{
			return false;
		}

		public static void destroyBanner()
		{
		}
	}
}
