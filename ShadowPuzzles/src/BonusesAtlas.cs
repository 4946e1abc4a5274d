/// <summary>
/// Sprite names of the Bonuses atlas.
/// </summary>
public static class BonusesAtlas
{
	/// <summary>
	/// Each value equals its constant name, so a sprite is found by that exact string, spelling
	/// Cruser included.
	/// </summary>
	public const string Choose_Cruser_Small = "Choose_Cruser_Small";
	public const string Resolve_Small = "Resolve_Small";
	public const string FinalPicture_Small = "FinalPicture_Small";
	public const string Switch_Small = "Switch_Small";
	/// <summary>
	/// The large icons follow, each named IconBig_ plus a bonus name.
	/// </summary>
	public const string IconBig_Switch = "IconBig_Switch";
	public const string IconBig_Resolve = "IconBig_Resolve";
	public const string IconBig_Choose_Cruser = "IconBig_Choose_Cruser";
	public const string IconBig_Tube_FinalPicture = "IconBig_Tube_FinalPicture";
}
