namespace ShadowPuzzles.Domain.Crouser
{
	/// <summary>
	/// Cursor shapes: the full four-ball cursor, or one corner left out. The popup maps button
	/// index to value, so the values run from 0 without gaps.
	/// </summary>
	public enum CrouserType
	{
		Full,
		WithoutUpLeft,
		WithoutUpRight,
		WithoutDownRight,
		WithoutDownLeft
	}
}
