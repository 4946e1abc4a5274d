/*
 * Names the eight coloured ball sprites of the Crouse_Element atlas.
 */
namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the Crouse_Element atlas.
	/// </summary>
	public static class Crouse_ElementAtlas
	{
		/// <summary>
		/// Each value equals its name, so a constant can go straight to ExtendedImage.SetSprite.
		/// </summary>
		public const string Balls_Red = "Balls_Red";
		public const string Balls_Blue = "Balls_Blue";
		public const string Balls_GreenCold = "Balls_GreenCold";
		public const string Balls_Yellow = "Balls_Yellow";
		public const string Balls_Violet = "Balls_Violet";
		public const string Balls_Pink = "Balls_Pink";
		public const string Balls_Orange = "Balls_Orange";
		public const string Balls_GreenHot = "Balls_GreenHot";
	}
}
