using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.Domain;
using ShadowPuzzles.Domain.GameBonuses;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// The player's coins, lives, bonuses and progress, saved inside the app model. A new player
	/// starts with full lives and no bonuses.
	/// </summary>
	[Serializable]
	public class PlayerInfo : DomainObject
	{
		public int Coins;
		public int Lives;
		public DateTime TimeOfLastRespawningLive;
		public int TimeLeftToNextLiveRespawningInSecond;
		public readonly Dictionary<GameBonusType, int> GameBonuses;
		public readonly List<int> LstOfLevelCorrectAnswers;
		public readonly List<int> LstOfLevelWrongAnswers;

		/// <summary>
		/// Level loaders, one per GameType, indexed by its value; made on first use, not saved.
		/// </summary>
		[NonSerialized]
		private LocationInfo[] _locations;

		public PlayerInfo()
		{
			Lives = AppConfig.Game.MaxLives;
			TimeOfLastRespawningLive = DateUtils.DefaultDateTime;
			GameBonuses = new Dictionary<GameBonusType, int>();
			foreach (GameBonusType bonus in Enum.GetValues(typeof(GameBonusType)))
			{
				GameBonuses.Add(bonus, 0);
			}
			LstOfLevelCorrectAnswers = new List<int>();
			LstOfLevelWrongAnswers = new List<int>();
			Statistic = new PlayerStatisticInfo();
		}

		public PlayerStatisticInfo Statistic { get; private set; }

		public LocationInfo[] Locations
		{
			get
			{
				if (_locations == null)
				{
					_locations = new LocationInfo[AppConfig.Game.LocationNumber];
					for (int i = 0; i < _locations.Length; i++)
					{
						_locations[i] = new LocationInfo((GameType)i);
					}
				}
				return _locations;
			}
		}

		/// <summary>
		/// Drops level progress and question answers; coins, lives and bonuses are kept.
		/// </summary>
		public void ClearProgressForNewFacebookUser()
		{
			Statistic = new PlayerStatisticInfo();
			LstOfLevelCorrectAnswers.Clear();
			LstOfLevelWrongAnswers.Clear();
		}
	}
}
