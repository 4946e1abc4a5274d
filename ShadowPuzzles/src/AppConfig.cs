/*
 * Holds the game's settings as one static set of config objects, each built once when AppConfig is
 * first touched, so code anywhere reads a setting as AppConfig.Game.MaxLives and the like. It also
 * fixes the path of the GameData folder under Unity's Application.dataPath and the client data
 * version number.
 */
using UnityEngine;
using System.IO;
using ShadowPuzzles.Configs;

namespace ShadowPuzzles
{
	public static class AppConfig
	{
		public static readonly string DataSourceFolderPath = Path.Combine(Application.dataPath, "GameData");
		public static readonly string ClienVersion = string.Empty;
		/// <summary>
		/// Copied into each new AppModel by its constructor and sent under its own key with the
		/// progress saved to Facebook.
		/// </summary>
		public static readonly int ClienDataVersion = 29; 

		public static readonly GameConfig 			 Game = new GameConfig();
		public static readonly TroublesConfig 		 Troubles = new TroublesConfig();
		public static readonly GameBonusesConfig 	 GameBonuses = new GameBonusesConfig();
		public static readonly AnimationTimingConfig AnimationTiming = new AnimationTimingConfig();
		public static readonly MapConfig 			 Map = new MapConfig();
		public static readonly QuestionsConfig 		 Questions = new QuestionsConfig();
		public static readonly ScoreConfig 			 Score = new ScoreConfig();
		public static readonly TutorialConfig		 Tutorial = new TutorialConfig();
		public static readonly FacebookConfig		 Facebook = new FacebookConfig();
		public static readonly PurchasesConfig
						 							 Purchases = new PurchasesConfig();
		public static readonly ChartboostConfig		 Chartboost = new ChartboostConfig();
		public static readonly MozaikSpritesConfig 	 MozaikSprites = new MozaikSpritesConfig();
		public static readonly AdMobeConfig			 AdMobe = new AdMobeConfig();
	}
}
