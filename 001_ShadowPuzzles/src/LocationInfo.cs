using System;
using System.Collections;
using SyroLio.Data;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles
{
	/// <summary>
	/// Loads the levels of one game type from the shipped level files ("{GameType}_level_{N}").
	/// </summary>
	public sealed class LocationInfo
	{
		public event Action<LevelInfo> LevelLoaded;

		private readonly GameType _gameType;

		public LocationInfo(GameType gameType)
		{
			_gameType = gameType;
		}

		public IEnumerator LoadLevel(int numberInLocation)
		{
			LevelInfo level = LevelInfo.Load(StorageType.DataSource, LevelInfo.GetFileName(_gameType, numberInLocation));
			if (LevelLoaded != null)
			{
				LevelLoaded(level);
			}
			yield break;
		}
	}
}
