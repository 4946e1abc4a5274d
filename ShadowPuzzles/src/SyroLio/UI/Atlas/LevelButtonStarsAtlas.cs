namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the LevelButtonStars atlas.
	/// </summary>
	public static class LevelButtonStarsAtlas
	{
		public const string LevelGam_Standart = "LevelGam_Standart";
	}
}
