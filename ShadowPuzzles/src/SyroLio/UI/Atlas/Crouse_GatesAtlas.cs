/*
 * Names the eight side sprites of the Crouse_Gates atlas.
 */
namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the Crouse_Gates atlas.
	/// </summary>
	public static class Crouse_GatesAtlas
	{
		/// <summary>
		/// The colour suffixes are the same eight, in the same order, as in Crouse_ElementAtlas.
		/// </summary>
		public const string Sides_Red = "Sides_Red";
		public const string Sides_Blue = "Sides_Blue";
		public const string Sides_GreenCold = "Sides_GreenCold";
		public const string Sides_Yellow = "Sides_Yellow";
		public const string Sides_Violet = "Sides_Violet";
		public const string Sides_Pink = "Sides_Pink";
		public const string Sides_Orange = "Sides_Orange";
		public const string Sides_GreenHot = "Sides_GreenHot";
	}
}
