namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// Map episodes in play order; the names are shown to the player.
	/// </summary>
	public enum EpisodeType
	{
		Mexico,
		Cambodia,
		Egypt,
		Peru
	}
}
