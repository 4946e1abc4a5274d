/*
 * Holds store product ids, coin amounts and unlock prices. A static constructor builds each id as
 * a fixed prefix plus a suffix through GetPurchaseName, and the resulting maps are shared by all
 * instances. Coin packs are numbered 0 to 3; each maps to an id, and that id maps to the coins it
 * grants. Each episode after Mexico has its own id. GetAllProductIds gathers the episode ids, pack
 * ids and remove-ads id into one list.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.Configs
{
	public sealed class PurchasesConfig : Config<PurchasesConfig, JSonSerializationPolicy>
	{
        public const string FILE_NAME = "purchases";
        private const string REMOVE_AD_ID = "removeads";

        public readonly int CoinsPerInvateByFacebook = 1;
        public readonly int CoinsPerVideo = 1;
        public readonly int CoinsInStartGame = 50;
        public readonly int CoinsForUnlockEpisode = 35;

        /// <summary>
        /// Static, so one copy serves every instance; Mexico's costume costs 0, and prices rise to
        /// 20 for Peru.
        /// </summary>
        private static Dictionary<FairyCostume, int> _mappingFairyCostumeToUnlockPrice;
        private static Dictionary<string, int> _mappingCoinIdToGameValue;
        private static Dictionary<int, string> _mappingCoinsPackToId;
        private static Dictionary<EpisodeType, string> _mappingEpisodeToId;

        public readonly string AndroidKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        public PurchasesConfig() : base( FILE_NAME )
		{
            
        }

        /// <summary>
        /// Order matters here: the coin-value map is keyed by ids read back from the pack map, so
        /// the pack map must be filled first.
        /// </summary>
        static PurchasesConfig()
        {
            _mappingFairyCostumeToUnlockPrice = new Dictionary<FairyCostume, int>();
            _mappingFairyCostumeToUnlockPrice.Add( FairyCostume.Mexico, 0 );
            _mappingFairyCostumeToUnlockPrice.Add( FairyCostume.Kamboja, 10 );
            _mappingFairyCostumeToUnlockPrice.Add( FairyCostume.Egypt, 15 );
            _mappingFairyCostumeToUnlockPrice.Add( FairyCostume.Peru, 20 );

            _mappingCoinsPackToId = new Dictionary<int, string>();
            _mappingCoinsPackToId.Add( 0, GetPurchaseName( "goldpack0" ) );
            _mappingCoinsPackToId.Add( 1, GetPurchaseName( "goldpack1" ) );
            _mappingCoinsPackToId.Add( 2, GetPurchaseName( "goldpack2" ) );
            _mappingCoinsPackToId.Add( 3, GetPurchaseName( "goldpack3" ) );

            _mappingCoinIdToGameValue = new Dictionary<string, int>();
            // Example: pack 2's id is the prefix plus goldpack2, and it grants 110 coins.
            _mappingCoinIdToGameValue.Add( _mappingCoinsPackToId[0], 10 );
            _mappingCoinIdToGameValue.Add( _mappingCoinsPackToId[1], 50 );
            _mappingCoinIdToGameValue.Add( _mappingCoinsPackToId[2], 110 );
            _mappingCoinIdToGameValue.Add( _mappingCoinsPackToId[3], 300 );

            _mappingEpisodeToId = new Dictionary<EpisodeType, string>();
            _mappingEpisodeToId.Add( EpisodeType.Cambodia, GetPurchaseName( "episode1" ) );
            _mappingEpisodeToId.Add( EpisodeType.Egypt, GetPurchaseName( "episode2" ) );
            _mappingEpisodeToId.Add( EpisodeType.Peru, GetPurchaseName( "episode3" ) );
        }

        /// <summary>
        /// Built again from the prefix on each read.
        /// </summary>
        public string RemoveAdId { get { return GetPurchaseName( REMOVE_AD_ID ) ; } }


        public int GetFairySkinPrice(FairyCostume costume)
        {
            return _mappingFairyCostumeToUnlockPrice[costume];
        }

        /// <summary>
        /// Expects the full product id, as returned by GetCoinPackId; a bare suffix such as
        /// goldpack2 is not a key and throws KeyNotFoundException.
        /// </summary>
        public int GetCoinsValue(string id)
        {
            return _mappingCoinIdToGameValue[id];
        }

        /// <summary>
        /// Returns a new list of eight ids on each call: three episode ids, four coin-pack ids,
        /// then the remove-ads id.
        /// </summary>
        public List<string> GetAllProductIds()
        {
            var retList = new List<string>();
            foreach (var episodeId in _mappingEpisodeToId.Values)
            {
                retList.Add( episodeId );
            }

            foreach (var productId in _mappingCoinsPackToId.Values)
            {
                retList.Add( productId );
            }

            retList.Add( RemoveAdId );
            return retList;
        }

        /// <summary>
        /// Mexico has no id, so passing it throws KeyNotFoundException.
        /// </summary>
        public string GetEpisdeId(EpisodeType episode)
        {
            return _mappingEpisodeToId[episode];
        }

        public string GetCoinPackId(int coinPack)
        {
            return _mappingCoinsPackToId[coinPack];
        }

        private static string GetPurchaseName(string endId)
        {
            return "com.calranor.shadowofpuzzles.inapp." + endId;
        }
    }
}
