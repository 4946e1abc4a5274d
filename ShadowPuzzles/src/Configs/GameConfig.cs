/*
 * Holds the core game rules under the config name "Game": minimum puzzle size, levels per
 * location, step limits, the life cap and the seconds needed to regain one life, animation and
 * speech settings, and the starting fairy costume.
 */
using UnityEngine;
using ShadowPuzzles.Domain;
using SyroLio.Data.Serialization;
using SyroLio.Data;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.Configs
{
	public sealed class GameConfig : Config<GameConfig, JSonSerializationPolicy>
	{

		public const string FILE_NAME = "Game";
		public readonly int 				   MinPuzzleWidth = 2;
		public readonly int 				   MinPuzzleHeight = 2;
		public readonly int 				   LevelNumberInLocation = 100;
		public readonly int					   MinStepsToResolve = 2;
		public readonly int 				   MaxStepsToResolve = 50;
		public readonly int					   MaxLives = 5;
		/// <summary>
		/// RespawnLivesCommand grants one life per 1800 seconds, so going from 0 to 5 lives takes
		/// 9000 seconds.
		/// </summary>
		public readonly int 				   NeedSecondToRespawnOnLife = 30*60; // 30 minut
		public readonly float 				   StepsLeftAditonPercent = 0.2f;
		public readonly float 				   TimeOfShadowActionAnim = 2;
		public readonly int					   UnitMaxSpeakNumberInLevel = 2;

		/// <summary>
		/// Has no initializer; AppModel.PrepareDatalForNewFacebookUser unlocks and equips whatever
		/// value it holds.
		/// </summary>
		public readonly FairyCostume		    StartingCostumeInGame;

		public GameConfig() : base(FILE_NAME)
		{
		}

		public int LocationNumber
		{
			// Counts the names declared in GameType, so adding a member to that enum adds a
			// location.
			get { return System.Enum.GetNames(typeof(GameType)).Length; }
		}

	}
}
