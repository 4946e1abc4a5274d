/// <summary>
/// Sprite names of the MozaikPicture atlas.
/// </summary>
public static class MozaikPictureAtlas
{
	/// <summary>
	/// Each value equals its constant name. There are six pictures per episode, grouped in the same
	/// order as EpisodeType: Mexico, Cambodia, Egypt, Peru.
	/// </summary>
	public const string mexico_1 = "mexico_1";
	public const string mexico_2 = "mexico_2";
	public const string mexico_3 = "mexico_3";
	public const string mexico_4 = "mexico_4";
	public const string mexico_5 = "mexico_5";
	public const string mexico_6 = "mexico_6";
	public const string cambodia_1 = "cambodia_1";
	public const string cambodia_2 = "cambodia_2";
	public const string cambodia_3 = "cambodia_3";
	public const string cambodia_4 = "cambodia_4";
	/// <summary>
	/// Cambodia pictures 5 and 6 are spelled cambogia in both the constant name and the sprite
	/// string.
	/// </summary>
	public const string cambogia_5 = "cambogia_5";
	public const string cambogia_6 = "cambogia_6";
	public const string egypt_1 = "egypt_1";
	public const string egypt_2 = "egypt_2";
	public const string egypt_3 = "egypt_3";
	public const string egypt_4 = "egypt_4";
	public const string egypt_5 = "egypt_5";
	public const string egypt_6 = "egypt_6";
	public const string peru_1 = "peru_1";
	public const string peru_2 = "peru_2";
	public const string peru_3 = "peru_3";
	public const string peru_4 = "peru_4";
	public const string peru_5 = "peru_5";
	public const string peru_6 = "peru_6";
}
