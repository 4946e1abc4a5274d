/*
 * Names sixteen pipe tile sprites: DontSelect_Element, four Start tiles by direction, two straight
 * tiles, four Duo bends, four Trio tiles and CrossLine.
 */
namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the PipeElements atlas.
	/// </summary>
	public static class PipeElementsAtlas
	{
		public const string DontSelect_Element = "DontSelect_Element";
		public const string Start_Left = "Start_Left";
		public const string Start_Top = "Start_Top";
		public const string Start_Right = "Start_Right";
		public const string Start_Down = "Start_Down";
		/// <summary>
		/// The matching water sprite is spelled ManaDuo_LeftTop, with the directions reversed.
		/// </summary>
		public const string Duo_TopLeft = "Duo_TopLeft";
		public const string Strait_Horisontal = "Strait_Horisontal";
		public const string Duo_LeftDown = "Duo_LeftDown";
		public const string Duo_RightTop = "Duo_RightTop";
		public const string Strait_Vertical = "Strait_Vertical";
		public const string Duo_RightDown = "Duo_RightDown";
		public const string Trio_Top = "Trio_Top";
		public const string Trio_Left = "Trio_Left";
		public const string Trio_Down = "Trio_Down";
		public const string Trio_Right = "Trio_Right";
		public const string CrossLine = "CrossLine";
	}
}
