/*
 * Holds the player's saved state: player info, the Facebook user, progress counters, unlocked
 * costumes, the chosen skin, ad removal and cached store prices, stored as JSON under the name
 * "model" through the Config base. The constructor seeds defaults, such as a display price for
 * four coin packs and the remove-ads purchase, and the starting coin count. AppController owns the
 * live instance, which Instance returns, and Save writes it to document storage.
 */
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;
using System.Collections.Generic;
using System.Xml.Serialization;
using SyroLio.Core;
using SyroLio.Social.TheFacebook;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles
{
	public sealed class AppModel : Config<AppModel, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "model";
		public PlayerInfo Player;
		public FacebookUser FacebookPlayer;
		/// <summary>
		/// SaveFacebookProgressCommand clears this after a successful upload and sets it after a
		/// failure or timeout.
		/// </summary>
		public bool NeedSaveFacebookData; 

		public int ModelSavingVersion;
		public int LoosingLevelsCount;
		public int CompleteLevelCount;
		public GameType CurrentGameType;
		public int LevelNumberInLocation;

		public readonly List<FairyCostume> LstUnlockedFairyCostumes;
		public readonly List<FairyCostume> LstOfReportedUnlockedFairyCostumes;
		public readonly Dictionary<string, string> MappingPurchaseToCachedPrice; 

		public FairyCostume FairySkin;
		public bool RemoveAds;
		public bool IsSavingFacebookMode; 

		[XmlIgnore]
		public bool IsStartConnectToFacebookShowed; 

		[XmlIgnore]
		private LevelInfo _currentLevel;

		public AppModel() : base(FILE_NAME)
		{
			Player = new PlayerInfo();
			LstUnlockedFairyCostumes = new List<FairyCostume>();
			LstOfReportedUnlockedFairyCostumes = new List<FairyCostume>();
			MappingPurchaseToCachedPrice = new Dictionary<string, string>();

			// These prices are shown until SetCachedPrice overwrites them; Add throws if two of
			// these ids are equal.
			MappingPurchaseToCachedPrice.Add(AppConfig.Purchases.GetCoinPackId(0), "0.99 $");
			MappingPurchaseToCachedPrice.Add(AppConfig.Purchases.GetCoinPackId(1), "4.99 $");
			MappingPurchaseToCachedPrice.Add(AppConfig.Purchases.GetCoinPackId(2), "9.99 $");
			MappingPurchaseToCachedPrice.Add(AppConfig.Purchases.GetCoinPackId(3), "19.99 $");

			MappingPurchaseToCachedPrice.Add(AppConfig.Purchases.RemoveAdId, "1.99 $");

			Player.Coins = AppConfig.Purchases.CoinsInStartGame;

			ClienDataVersion = AppConfig.ClienDataVersion; ;
		}

		public LevelInfo CurrentLevel
		{
			get { return _currentLevel; }
			set
			{
				_currentLevel = value;
			}
		}

		public static AppModel Instance
		{
			// Returns null until AppController.ApplyModel has been called.
			get { return AppController.Instance.Model; }
		}

		public int LastUnlockedLevel
		{
			get {return Player.Statistic.LastUnlockedLevel; }
		}

		public int ClienDataVersion { get; private set; }

		/// <summary>
		/// Resets progress for a new Facebook user: costume lists are emptied, the last unlocked
		/// level goes to 0 and only the starting costume is unlocked and worn. Coins and lives are
		/// left as they are.
		/// </summary>
		public void PrepareDatalForNewFacebookUser()
		{
			LstUnlockedFairyCostumes.Clear();
			LstOfReportedUnlockedFairyCostumes.Clear();
			Player.Statistic.LastUnlockedLevel = 0;
			LstUnlockedFairyCostumes.Add(AppConfig.Game.StartingCostumeInGame);
			FairySkin = AppConfig.Game.StartingCostumeInGame;

			IsSavingFacebookMode = false;
		}

		public void Save()
		{
			Save(StorageType.Documents);
		}
	}
}
