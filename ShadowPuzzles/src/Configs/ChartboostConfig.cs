/*
 * Holds the ad service's app id and signature, step counts named for showing an interstitial after
 * game over and a video after completing a game, and a cached location name, under the config name
 * "chartboost".
 */
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace ShadowPuzzles.Configs
{
	public sealed class ChartboostConfig : Config<ChartboostConfig, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "chartboost";

		public readonly string ChartboostAppId = "YOUR_CHARTBOOST_APP_ID";
		public readonly string ChartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
		public readonly int GameOverStepForShowInterstitial = 2;
		public readonly int GameCompleteStepForShowVideo = 3;
		public readonly string CachedLocation = "Location";

		public ChartboostConfig() : base(FILE_NAME)
		{
		}
	}
}
