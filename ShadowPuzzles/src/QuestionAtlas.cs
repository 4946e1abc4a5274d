/// <summary>
/// Sprite names of the Question atlas.
/// </summary>
public static class QuestionAtlas
{
	public const string Quations1 = "Quations1";
	public const string Quations2 = "Quations2";
	public const string Quations3 = "Quations3";
}
