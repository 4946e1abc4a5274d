/*
 * Names sixteen PipeWater sprites: Square_Alpha, then a Mana-prefixed sprite for each
 * PipeElementsAtlas tile after DontSelect_Element, in the same order.
 */
namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the PipeWater atlas.
	/// </summary>
	public static class PipeWaterAtlas
	{
		/// <summary>
		/// Sits where DontSelect_Element sits in PipeElementsAtlas.
		/// </summary>
		public const string Square_Alpha = "Square_Alpha";
		public const string ManaStart_Left = "ManaStart_Left";
		public const string ManaStart_Top = "ManaStart_Top";
		public const string ManaStart_Right = "ManaStart_Right";
		public const string ManaStart_Down = "ManaStart_Down";
		public const string ManaDuo_LeftTop = "ManaDuo_LeftTop";
		public const string ManaStrait_Horisontal = "ManaStrait_Horisontal";
		public const string ManaDuo_LeftDown = "ManaDuo_LeftDown";
		public const string ManaDuo_RightTop = "ManaDuo_RightTop";
		public const string ManaStrait_Vertical = "ManaStrait_Vertical";
		public const string ManaDuo_RightDown = "ManaDuo_RightDown";
		public const string ManaTrio_Top = "ManaTrio_Top";
		public const string ManaTrio_Left = "ManaTrio_Left";
		public const string ManaTrio_Down = "ManaTrio_Down";
		public const string ManaTrio_Right = "ManaTrio_Right";
		/// <summary>
		/// Pairs with CrossLine, not with a name ending in Cross.
		/// </summary>
		public const string ManaCross = "ManaCross";
	}
}
