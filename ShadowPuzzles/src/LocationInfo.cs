using System;
using System.Collections;
using System.IO;
using SyroLio.Core;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles
{
	/// <summary>
	/// Loads the levels of one game type from the shipped level files ("{GameType}_level_{N}") in
	/// AppConfig.DataSourceFolderPath. A level that is not shipped is logged and never raises LevelLoaded.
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
			string path = Path.Combine(AppConfig.DataSourceFolderPath, LevelInfo.GetFileName(_gameType, numberInLocation) + ".json");
			if (!File.Exists(path))
			{
				MonoLog.LogWarning(MonoLogChannel.Configs, "Level is not shipped: " + path);
				yield break;
			}
			LevelInfo level = (LevelInfo)new JSonSerializationPolicy().Deserialize(File.ReadAllText(path), typeof(LevelInfo));
			if (LevelLoaded != null)
			{
				LevelLoaded(level);
			}
		}
	}
}
