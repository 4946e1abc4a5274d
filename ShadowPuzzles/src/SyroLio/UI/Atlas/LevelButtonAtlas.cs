namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the LevelButton atlas.
	/// </summary>
	public static class LevelButtonAtlas
	{
		public const string IconLevel_Close = "IconLevel_Close";
		public const string IconLevel_Puzzle1 = "IconLevel_Puzzle1";
		public const string IconLevel_Puzzle2 = "IconLevel_Puzzle2";
		public const string IconLevel_Puzzle3 = "IconLevel_Puzzle3";
	}
}
