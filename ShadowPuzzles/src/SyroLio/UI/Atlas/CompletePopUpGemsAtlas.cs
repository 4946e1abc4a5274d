namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the CompletePopUpGems atlas.
	/// </summary>
	public static class CompletePopUpGemsAtlas
	{
		public const string IconGem_ON = "IconGem_ON";
		public const string IconGem_OFF = "IconGem_OFF";
	}
}
