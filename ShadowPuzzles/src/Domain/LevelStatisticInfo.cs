using System;
using SyroLio.Domain;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// The player's record for one map level; Number is the global level index, and a Score above
	/// zero means the level was passed.
	/// </summary>
	[Serializable]
	public class LevelStatisticInfo : DomainObject
	{
		public readonly int Number;
		public int Score;
		public int LevelStars;
		public bool IsLevelUnlocked;

		public LevelStatisticInfo(int number)
		{
			Number = number;
		}

		public LocationParametrs Parametrs
		{
			get { return AppConfig.Map.GetLevelParametrs(Number); }
		}
	}
}
