namespace Sources.ShadowPuzzles.Domain
{
	/// <summary>
	/// Fairy skins in episode order; Mexico, the default, is the free starting one.
	/// </summary>
	public enum FairyCostume
	{
		Mexico,
		Kamboja,
		Egypt,
		Peru
	}
}
