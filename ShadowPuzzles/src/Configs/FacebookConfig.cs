/*
 * Holds the Facebook-facing texts and keys: titles and messages for invites and sharing, the app
 * namespace, the graph object name, a store link and an image address. The five keys and
 * GraphObjectName are what SaveFacebookProgressCommand uses to build and send its progress upload.
 */
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace ShadowPuzzles.Configs
{
	public sealed class FacebookConfig : Config<FacebookConfig, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "facebookParametrs";
		public readonly string MessageTittle = "Shadow of Puzzless";
		public readonly string RequestDataForInvateFriends = "Shadow of Puzzles";
		public readonly string RequestMessageForInvateFriends = "Lets play together!";
		public readonly string FacebookNamespace = "shadowpuzzles";

		public readonly string KeyCliendDataVersion = "clientdataversion";
		public readonly string KeyProgress = "levelprogress";
		public readonly string KeyMoney	= "coins";
		public readonly string KeyBonuses = "gamebonuses";
		public readonly string KeyFairyCostumes = "fairycostumes";

		public readonly string GraphObjectName = "gamesettings";
		/// <summary>
		/// {0} is a string.Format slot for the text placed after the line break.
		/// </summary>
		public readonly string TextMessageGameOver = "Just played another challenging level. Try it out! \n{0}";

		public readonly string LinkInAppStore = "https://play.google.com/store/apps/details?id=com.calranor.shadowofpuzzles&hl=en";
		public readonly string LinkToFacebookImage = "https://images.example/ShadowPuzzle_iconFacebook.png";

		public FacebookConfig() : base(FILE_NAME)
		{
		}
	}
}
