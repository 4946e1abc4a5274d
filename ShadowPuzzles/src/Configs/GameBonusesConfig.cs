/*
 * Describes the in-game bonuses: for each GameBonusType a GameBonusInfo built from the type, two
 * numbers and a description, a sprite name for the game screen and one for the map, and for each
 * GameType the bonuses it offers. The two sprite maps are static and filled once by the static
 * constructor; bonus info and the per-game lists are filled for each instance. Every lookup
 * indexes a dictionary directly, so a key that was never added throws KeyNotFoundException.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.GameBonuses;

namespace ShadowPuzzles.Configs
{
	public sealed class GameBonusesConfig : Config<GameBonusesConfig, JSonSerializationPolicy>
	{
		public const string FILE_NAME = "Bonuses";
		/// <summary>
		/// Formatted into the extra-steps description, giving "+20% aditional steps".
		/// </summary>
		public readonly int AditionalStepsPersent = 20;
		public readonly int MinAditionalSteps = 2;
		/// <summary>
		/// Formatted into the extra-lives description, giving "+5 lives".
		/// </summary>
		public readonly int AditionalLivesBonus = 5;

		/// <summary>
		/// Static, so both sprite maps are shared by all instances and filled before the first one
		/// is built.
		/// </summary>
		private static Dictionary<GameBonusType, string> _mappingGameBonusToSpriteInGame;
		private static Dictionary<GameBonusType, string> _mappingGameBonusToSpriteNameInMap;
		private readonly Dictionary<GameBonusType, GameBonusInfo> _mappingGameBonuses;
		private readonly Dictionary<GameType, GameBonusType[]> _mappingGameTypeToBonuses;

		static GameBonusesConfig()
		{
			_mappingGameBonusToSpriteInGame = new Dictionary<GameBonusType, string>();
			// Each of the six bonus types gets an entry here and in the map-sprite table, so both
			// sprite getters succeed for any of them.
			_mappingGameBonusToSpriteInGame.Add(GameBonusType.AditionalLives, BonusesAtlas.Choose_Cruser_Small);
			_mappingGameBonusToSpriteInGame.Add( GameBonusType.AditionalSteps, BonusesAtlas.Choose_Cruser_Small);
			_mappingGameBonusToSpriteInGame.Add(GameBonusType.ResolveLevel, BonusesAtlas.Resolve_Small);
			_mappingGameBonusToSpriteInGame.Add(GameBonusType.SelectCrouseType, BonusesAtlas.Choose_Cruser_Small);
			_mappingGameBonusToSpriteInGame.Add(GameBonusType.ShowPicture, BonusesAtlas.FinalPicture_Small);
			_mappingGameBonusToSpriteInGame.Add(GameBonusType.SwapElements, BonusesAtlas.Switch_Small);

			_mappingGameBonusToSpriteNameInMap = new Dictionary<GameBonusType, string>();
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.AditionalLives, BonusesAtlas.IconBig_Switch);
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.AditionalSteps, BonusesAtlas.IconBig_Switch);
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.ResolveLevel, BonusesAtlas.IconBig_Resolve);
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.SelectCrouseType, BonusesAtlas.IconBig_Choose_Cruser);
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.ShowPicture, BonusesAtlas.IconBig_Tube_FinalPicture);
			_mappingGameBonusToSpriteNameInMap.Add(GameBonusType.SwapElements, BonusesAtlas.IconBig_Switch);
		}

		public GameBonusesConfig() : base(FILE_NAME)
		{
			_mappingGameBonuses = new Dictionary<GameBonusType, GameBonusInfo>();
			string desc = "resolving level";
			_mappingGameBonuses.Add(GameBonusType.ResolveLevel, new GameBonusInfo(GameBonusType.ResolveLevel, 15, 0, desc));
			// Uses the value AditionalStepsPersent holds when this body runs, 20 from its
			// initializer.
			desc = string.Format("+{0}% aditional steps", AditionalStepsPersent);
			_mappingGameBonuses.Add(GameBonusType.AditionalSteps, new GameBonusInfo(GameBonusType.AditionalSteps, 9, 0, desc)); 
			desc = "Swap any puzzles element";
			_mappingGameBonuses.Add(GameBonusType.SwapElements, new GameBonusInfo(GameBonusType.SwapElements, 9, 0, desc));
			desc = "Select another crouser type";
			_mappingGameBonuses.Add(GameBonusType.SelectCrouseType, new GameBonusInfo(GameBonusType.SelectCrouseType, 9, 0, desc));
			desc = "Show puzzle final picture";
			_mappingGameBonuses.Add(GameBonusType.ShowPicture, new GameBonusInfo(GameBonusType.ShowPicture, 9, 0, desc));
			desc = string.Format("+{0} lives", AditionalLivesBonus);
			_mappingGameBonuses.Add(GameBonusType.AditionalLives, new GameBonusInfo(GameBonusType.AditionalLives, 12, 0, desc));

			// Crouser and Pipe offer three bonuses and Mozaik two; AditionalSteps and
			// AditionalLives are in none of these lists.
			_mappingGameTypeToBonuses = new Dictionary<GameType, GameBonusType[]>();
			_mappingGameTypeToBonuses.Add( GameType.Crouser, new GameBonusType[] { GameBonusType.ResolveLevel, GameBonusType.SwapElements, GameBonusType.SelectCrouseType} );
			_mappingGameTypeToBonuses.Add(GameType.Pipe, new GameBonusType[] { GameBonusType.ResolveLevel,GameBonusType.SwapElements, GameBonusType.ShowPicture});
			_mappingGameTypeToBonuses.Add(GameType.Mozaik, new GameBonusType[] {GameBonusType.ResolveLevel, GameBonusType.SwapElements});
		}

		public GameBonusInfo GetInfo(GameBonusType bonusType)
		{
			// Succeeds for any of the six types added in the constructor.
			return _mappingGameBonuses[bonusType];
		}

		/// <summary>
		/// Returns the stored array itself, so a caller that changes it changes what later calls
		/// return; a GameType other than Crouser, Pipe or Mozaik throws.
		/// </summary>
		public GameBonusType[] GetBonusesForGame(GameType gameType)
		{
			return _mappingGameTypeToBonuses[gameType];
		}

		public string GetSpriteForBonusInGame(GameBonusType bonus)
		{
			return _mappingGameBonusToSpriteInGame[bonus];
		}

		public string GetSpriteForBonusInMap(GameBonusType bonus)
		{
			return _mappingGameBonusToSpriteNameInMap[bonus];
		}
	}
}
