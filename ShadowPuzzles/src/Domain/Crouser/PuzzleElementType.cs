namespace ShadowPuzzles.Domain.Crouser
{
	/// <summary>
	/// Crouser ball and gate colours, in the order of the Crouse_ElementAtlas sprites (type 0..7).
	/// </summary>
	public enum PuzzleElementType
	{
		Red,
		Blue,
		GreenCold,
		Yellow,
		Violet,
		Pink,
		Orange,
		GreenHot
	}
}
