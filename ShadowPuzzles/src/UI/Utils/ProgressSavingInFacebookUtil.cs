/*
 * Copies player progress out of AppModel.Instance into flat strings and parses such strings back
 * into the same live objects. Each Get has a matching Update, and an Update throws on input its
 * Get would not produce, keeping whatever it had already written.
 */
using System;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.GameBonuses;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.Utils
{
	/// <summary>
	/// Turns the player's progress into the strings kept in the social-network save and back:
	/// levels as "lastUnlocked;score:stars:unlocked,...", costumes as "skin;name,...", bonuses as
	/// "name:count,...".
	/// </summary>
	public static class ProgressSavingInFacebookUtil
	{
		/// <summary>
		/// For LastUnlockedLevel 3 and the levels (120, 2, unlocked) and (0, 0, locked), this gives
		/// "3;120:2:1,0:0:0".
		/// </summary>
		public static string GetPlayerStatisticData()
		{
			PlayerStatisticInfo statistic = AppModel.Instance.Player.Statistic;
			List<string> levels = new List<string>();
			foreach (LevelStatisticInfo level in statistic.Levels)
			{
				levels.Add(string.Format("{0}:{1}:{2}", level.Score, level.LevelStars, level.IsLevelUnlocked ? 1 : 0));
			}
			return statistic.LastUnlockedLevel + ";" + string.Join(",", levels);
		}

		public static void UpdatePlayerStatistic(string data)
		{
			PlayerStatisticInfo statistic = AppModel.Instance.Player.Statistic;
			string[] parts = data.Split(';');
			statistic.LastUnlockedLevel = int.Parse(parts[0]);
			// Levels are written back by position, so the model must hold at least as many levels
			// as the string; model levels past its end keep their values, and an empty list ("3;")
			// makes int.Parse("") throw.
			string[] levels = parts[1].Split(',');
			for (int i = 0; i < levels.Length; i++)
			{
				string[] values = levels[i].Split(':');
				LevelStatisticInfo level = statistic.Levels[i];
				level.Score = int.Parse(values[0]);
				level.LevelStars = int.Parse(values[1]);
				level.IsLevelUnlocked = values[2] == "1";
			}
		}

		public static string GetFairyData()
		{
			AppModel model = AppModel.Instance;
			return model.FairySkin + ";" + string.Join(",", model.LstUnlockedFairyCostumes);
		}

		public static void UpdateFairyInformation(string data)
		{
			AppModel model = AppModel.Instance;
			string[] parts = data.Split(';');
			model.FairySkin = (FairyCostume)Enum.Parse(typeof(FairyCostume), parts[0]);
			// Cleared first so the list ends as exactly the saved set; a bad name throws after the
			// skin and part of the list are already replaced.
			model.LstUnlockedFairyCostumes.Clear();
			foreach (string costume in parts[1].Split(','))
			{
				model.LstUnlockedFairyCostumes.Add((FairyCostume)Enum.Parse(typeof(FairyCostume), costume));
			}
		}

		public static string GetPlayerBonusesData()
		{
			List<string> bonuses = new List<string>();
			foreach (KeyValuePair<GameBonusType, int> bonus in AppModel.Instance.Player.GameBonuses)
			{
				bonuses.Add(bonus.Key + ":" + bonus.Value);
			}
			return string.Join(",", bonuses);
		}

		public static void UpdatePlayerBonusesData(string data)
		{
			// Only the named bonuses are set, and the rest keep their counts. The empty string the
			// getter gives for no bonuses fails in Enum.Parse.
			Dictionary<GameBonusType, int> bonuses = AppModel.Instance.Player.GameBonuses;
			foreach (string bonus in data.Split(','))
			{
				string[] values = bonus.Split(':');
				bonuses[(GameBonusType)Enum.Parse(typeof(GameBonusType), values[0])] = int.Parse(values[1]);
			}
		}
	}
}
