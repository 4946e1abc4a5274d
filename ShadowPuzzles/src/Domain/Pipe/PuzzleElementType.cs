namespace ShadowPuzzles.Domain.Pipe
{
	/// <summary>
	/// Pipe shapes, named by their openings; a tile's directions are read from the name, so only
	/// None may contain "None", and level files keep the int value.
	/// </summary>
	public enum PuzzleElementType
	{
		None,
		Left,
		Up,
		Right,
		Down,
		LeftUp,
		LeftRight,
		LeftDown,
		UpRight,
		UpDown,
		RightDown,
		LeftUpRight,
		LeftUpDown,
		LeftRightDown,
		UpRightDown,
		LeftUpRightDown
	}
}
