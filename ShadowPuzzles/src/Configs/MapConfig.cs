/*
 * Builds, at construction, a table from each global level index to the game type and per-type
 * puzzle number that level plays, then answers lookups over it in both directions. The constructor
 * walks a fixed sequence of type values, keeps a running counter per type and skips listed
 * numbers, so the table comes from the sequence, the skip lists and the counters together. Episode
 * lookups use a second table of exclusive end levels. Fairy costumes map to episodes, so a costume
 * can be turned into the level at which its episode starts.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.Configs
{
    public sealed class MapConfig : Config<MapConfig, JSonSerializationPolicy>
    {
        public const string FILE_NAME = "Map";

        /// <summary>
        /// Matches the 200 entries of the level sequence, which give table keys 0 to 199.
        /// </summary>
        public readonly int LevelInGame = 200;

        /// <summary>
        /// Keyed by global level index, and each value holds the per-type puzzle number and the
        /// game type; only the constructor adds to it.
        /// </summary>
        private readonly Dictionary<int, LocationParametrs> _mappingLevels;
        /// <summary>
        /// Running per-type counters, used only while the constructor builds the table; each starts
        /// at -1 so that the first increment gives puzzle number 0.
        /// </summary>
        private readonly Dictionary<GameType, int> _mappingCurrentIndexes;
        private readonly Dictionary<EpisodeType, int> _mappingEpisodeToEndLevel;
        private readonly Dictionary<FairyCostume, EpisodeType> _mappingFairyToEpisode;

        /// <summary>
        /// Per-type puzzle numbers that the counters jump over, so no level is given them; Mozaik's
        /// list stays empty.
        /// </summary>
        private readonly Dictionary<GameType, List<int>> _mappingNotCorrectLevels;

        public MapConfig() : base( FILE_NAME )
        {
            _mappingLevels = new Dictionary<int, LocationParametrs>();
            _mappingCurrentIndexes = new Dictionary<GameType, int>
            {
                { GameType.Crouser, -1 },
                { GameType.Pipe, -1 },
                { GameType.Mozaik, -1 },
            };

            _mappingNotCorrectLevels = new Dictionary<GameType, List<int>>
            {
                { GameType.Crouser, new List<int>() },
                { GameType.Pipe, new List<int>() },
                { GameType.Mozaik, new List<int>() },
            };
            _mappingNotCorrectLevels[GameType.Crouser].Add( 25 );
            _mappingNotCorrectLevels[GameType.Crouser].Add( 30 );
            _mappingNotCorrectLevels[GameType.Crouser].Add( 79 );

            _mappingNotCorrectLevels[GameType.Pipe].Add( 10 );
            _mappingNotCorrectLevels[GameType.Pipe].Add( 62 );
            _mappingNotCorrectLevels[GameType.Pipe].Add( 63 );

            // Each entry is cast to GameType and must be one of the three types seeded above, or
            // the counter lookup throws KeyNotFoundException. The first four entries share value
            // 0, so levels 0 to 3 get puzzle numbers 0 to 3 of that type, and level 4 gets number
            // 0 of the type with value 1.
            var localtionSeq = GetLevelSequenceArray();
            for (var i = 0; i < localtionSeq.Length; i++)
            {
                var locationType = (GameType)localtionSeq[i];
                _mappingCurrentIndexes[locationType] += 1;
                // A loop rather than a single check, so a run of skipped numbers is passed in one
                // go: when the Pipe counter steps from 61 to 62, both 62 and 63 are skipped and
                // the level gets 64.
                while (_mappingNotCorrectLevels[locationType].Contains( _mappingCurrentIndexes[locationType] ))
                {
                    _mappingCurrentIndexes[locationType] += 1;
                }

                var parametr = new LocationParametrs( _mappingCurrentIndexes[locationType], locationType );
                _mappingLevels.Add( i, parametr );
            }

            _mappingEpisodeToEndLevel = new Dictionary<EpisodeType, int>();
            // End levels are exclusive, so Mexico covers 0 to 49; each later episode starts at the
            // previous one's end, which GetEpisodeStartLevel reads back.
            _mappingEpisodeToEndLevel.Add( EpisodeType.Mexico, 50 );
            _mappingEpisodeToEndLevel.Add( EpisodeType.Cambodia, 100 );
            _mappingEpisodeToEndLevel.Add( EpisodeType.Egypt, 150 );
            _mappingEpisodeToEndLevel.Add( EpisodeType.Peru, 200 );

            _mappingFairyToEpisode = new Dictionary<FairyCostume, EpisodeType>();
            _mappingFairyToEpisode.Add( FairyCostume.Mexico, EpisodeType.Mexico );
            _mappingFairyToEpisode.Add( FairyCostume.Kamboja, EpisodeType.Cambodia );
            _mappingFairyToEpisode.Add( FairyCostume.Egypt, EpisodeType.Egypt );
            _mappingFairyToEpisode.Add( FairyCostume.Peru, EpisodeType.Peru );
        }

        /// <summary>
        /// Out-of-range or negative numbers fall back to level 0's parameters instead of throwing.
        /// </summary>
        public LocationParametrs GetLevelParametrs(int levelNumber)
        {
            if (_mappingLevels.ContainsKey( levelNumber ))
            {
                return _mappingLevels[levelNumber];
            }
            return _mappingLevels[0];
        }

        public int GetLevelNumber(int levelNumberInLocation, GameType locationType)
        {
            return GetLevelNumberByParametrs( new LocationParametrs( levelNumberInLocation, locationType ) );
        }

        /// <summary>
        /// Scans all entries, comparing type and puzzle number. When nothing matches it returns 0,
        /// the same value as the first level; a skipped number such as Crouser 25 gives this
        /// result.
        /// </summary>
        private int GetLevelNumberByParametrs(LocationParametrs parametrs)
        {
            foreach (var levelParametrs in _mappingLevels)
            {
                var levelParametr = levelParametrs.Value;
                if (levelParametr.GameType == parametrs.GameType)
                {
                    if (levelParametrs.Value.NumberInLocation == parametrs.NumberInLocation)
                    {
                        return levelParametrs.Key;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Builds a new array on every call; its 200 values are the game types of levels 0 to 199
        /// in play order.
        /// </summary>
        private int[] GetLevelSequenceArray()
        {
            var locationSequence = new int[]
            {
                0, 0, 0, 0, 1, 1, 1, 2,
                0, 0, 0, 1, 0, 2, 1, 1,
                0, 2, 0, 0, 2, 1, 1, 2,
                0, 1, 0, 1, 0, 1, 0, 1,
                2, 0, 2, 1, 1, 1, 0, 1,
                2, 1, 0, 2, 0, 1, 2, 0,
                0, 1, 2, 0, 2, 0, 0, 1,
                0, 0, 1, 2, 0, 0, 1, 1,
                2, 0, 1, 0, 1, 0, 2, 1,
                1, 0, 2, 0, 0, 2, 1, 1,
                2, 0, 1, 0, 1, 0, 1, 1,
                1, 2, 1, 2, 1, 1, 1, 0,
                1, 2, 1, 0, 1, 0, 1, 2,
                0, 0, 1, 2, 0, 2, 0, 0,
                1, 0, 1, 0, 1, 0, 2, 1,
                1, 0, 2, 0, 0, 2, 1, 1,
                2, 0, 1, 0, 1, 0, 1, 1,
                1, 2, 1, 2, 1, 1, 1, 0,
                1, 2, 1, 0, 1, 0, 1, 2,
                0, 0, 1, 2, 0, 2, 0, 0,
                1, 0, 1, 0, 1, 0, 2, 1,
                1, 0, 2, 0, 0, 2, 1, 1,
                0, 0, 1, 0, 1, 0, 1, 1,
                1, 0, 1, 1, 0, 1, 1, 1,
                0, 1, 0, 0, 1, 1, 1, 0
            };
            
            return locationSequence;
        }

        /// <summary>
        /// Returns the first episode, in key enumeration order, whose exclusive end level is above
        /// level: 75 is not below Mexico's 50 but is below Cambodia's 100. A level at or past every
        /// end, such as 200, falls through to Mexico.
        /// </summary>
        public EpisodeType GetEpisodeByLevel(int level)
        {
            foreach (var episodeType in _mappingEpisodeToEndLevel.Keys)
            {
                if (level < _mappingEpisodeToEndLevel[episodeType])
                {
                    return episodeType;
                }
            }
            return EpisodeType.Mexico;
        }

        public EpisodeType GetEpisodeNameBySkin(FairyCostume fairy)
        {
            return _mappingFairyToEpisode[fairy];
        }

        /// <summary>
        /// Reverse lookup by scanning the costume map; an episode with no costume falls back to
        /// FairyCostume.Mexico.
        /// </summary>
        public FairyCostume GetFairyCostumeByEpisode(EpisodeType episode)
        {
            foreach (var costume in _mappingFairyToEpisode.Keys)
            {
                if (_mappingFairyToEpisode[costume] == episode)
                {
                    return costume;
                }
            }
            return FairyCostume.Mexico;
        }

        /// <summary>
        /// Takes the episode whose enum value is one below the given one and returns its end level,
        /// so it relies on EpisodeType values being consecutive in episode order. With that order,
        /// Egypt starts at Cambodia's end, 100.
        /// </summary>
        public int GetEpisodeStartLevel(EpisodeType episode)
        {
            if (episode == EpisodeType.Mexico)
            {
                return 0;
            }
            var prevEpisode = (EpisodeType)((int)episode - 1);
            return _mappingEpisodeToEndLevel[prevEpisode];
        }

        /// <summary>
        /// Chains the costume-to-episode map into GetEpisodeStartLevel, so Kamboja unlocks at
        /// Cambodia's start, 50; an unmapped costume throws KeyNotFoundException.
        /// </summary>
        public int GetLevelForUnlockFairy(FairyCostume fairySkin)
        {
            return GetEpisodeStartLevel( _mappingFairyToEpisode[fairySkin] );
        }
    }
}
