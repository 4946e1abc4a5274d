using System;
using System.Collections.Generic;
using SyroLio.Domain;
using ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// Progress over the whole map: one entry per global level, with level 0 open from the start.
	/// </summary>
	[Serializable]
	public class PlayerStatisticInfo : DomainObject
	{
		public readonly List<LevelStatisticInfo> Levels;
		public readonly List<TroubleType> ShowedTutorialTroubles;
		public int LastUnlockedLevel;
		public bool IsLastOpenLevelAnimPlayed;
		public bool IsGameFinishAnimPlayed;

		public PlayerStatisticInfo()
		{
			Levels = new List<LevelStatisticInfo>();
			ShowedTutorialTroubles = new List<TroubleType>();
			for (int i = 0; i < AppConfig.Map.LevelInGame; i++)
			{
				Levels.Add(new LevelStatisticInfo(i));
			}
			Levels[0].IsLevelUnlocked = true;
		}
	}
}
