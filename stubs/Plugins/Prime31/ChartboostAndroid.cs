// Stands in for Prime31's ChartboostAndroid: no ad is ever cached, so nothing is shown and no event follows.
namespace Prime31
{
	public static class ChartboostAndroid
	{
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
		}

		public static void cacheInterstitial(string location)
		{
		}

		public static bool hasCachedInterstitial(string location)
		{
			return false;
		}

		public static void showInterstitial(string location)
		{
		}

		public static void cacheMoreApps(string location)
		{
		}

		public static bool hasCachedMoreApps(string location)
		{
			return false;
		}

		public static void showMoreApps(string location)
		{
		}

		public static void cacheRewardedVideo(string location)
		{
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return false;
		}

		public static void showRewardedVideo(string location)
		{
		}
	}
}
