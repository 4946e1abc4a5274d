/*
 * Holds the interstitial ad unit id and the test device ids, read from the config named "adMobe".
 */
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.Social.TheFacebook;

namespace ShadowPuzzles.Configs
{
	public sealed class AdMobeConfig : Config<AdMobeConfig, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "adMobe";
		public readonly string InterstialUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		public readonly string[] TestUsersDeviceIds = new string[]
		{
			"TEST_DEVICE_ID_1", "TEST_DEVICE_ID_2", "TEST_DEVICE_ID_3", "TEST_DEVICE_ID_4"
		};

		public AdMobeConfig() : base(FILE_NAME)
		{
		}
	}
}
