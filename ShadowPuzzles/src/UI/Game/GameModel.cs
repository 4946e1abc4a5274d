/*
 * Game state for one level: the level data, the player, the number of moves left and counters
 * updated during play. The move allowance is the level's StepsToResolve plus a configured
 * percentage of it.
 */
using SyroLio.Domain;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Mozaik;

namespace ShadowPuzzles.UI.Game
{
	public class GameModel : DomainObject
	{
		public readonly LevelInfo CurrentLevel;
		public readonly PlayerInfo Player;
		public readonly int LevelNumber;
		public readonly int StartStepLeft;
		public int TroubleIndex;
		public bool IsLevelComplete;
		public int TutorialStep;
		public int FairySpeakCount;
		public int ShadowSpeakCount;

		public GameModel(LevelInfo currentLevel)
		{
			CurrentLevel = currentLevel;
			LevelNumber = AppConfig.Map.GetLevelNumber(CurrentLevel.LevelNumber, CurrentLevel.GameType);
			// The extra part is truncated: 20 steps with 0.5 gives 20 + 10 = 30, while 7 steps
			// with 0.25 gives 7 + 1 = 8.
			StartStepLeft = CurrentLevel.StepsToResolve + (int)(AppConfig.Game.StepsLeftAditonPercent * CurrentLevel.StepsToResolve);
			StepsLeft = StartStepLeft;
			Player = AppModel.Instance.Player;	
			TroubleIndex = 0;
			CurrentStep = 0;
			TutorialStep = 0;
		}

		public int StepsLeft { get; private set; }

		public GameType GameType { get { return CurrentLevel.GameType; } }

		public int CurrentStep { get; private set; }

		/// <summary>
		/// Indexed by the overall level number taken from the map config, not by the level's own
		/// LevelNumber.
		/// </summary>
		public LevelStatisticInfo LevelStatistic { get { return Player.Statistic.Levels[LevelNumber];  }}

		/// <summary>
		/// Each move advances CurrentStep and spends one of StepsLeft; nothing here stops StepsLeft
		/// from going below zero.
		/// </summary>
		public void MakeStep()
		{
			CurrentStep++;
			StepsLeft--;
		}

		public void AddAditionalSteps(int stepCount)
		{
			StepsLeft += stepCount;
		}
	}
}
