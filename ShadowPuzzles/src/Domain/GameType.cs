namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// One location per value; the numbers 0..2 are the map sequence's values and the names make
	/// the level file names.
	/// </summary>
	public enum GameType
	{
		Crouser,
		Pipe,
		Mozaik
	}
}
