namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the FairyLockSkins atlas.
	/// </summary>
	public static class FairyLockSkinsAtlas
	{
		public const string FadeFairy_Egypt = "FadeFairy_Egypt";
		public const string FadeFairy_Kamboja = "FadeFairy_Kamboja";
		public const string FadeFairy_Peru = "FadeFairy_Peru";
	}
}
