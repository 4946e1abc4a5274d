namespace ShadowPuzzles.UI.ChartBoost
{
	/// <summary>
	/// Interstial is the callers' spelling of Interstitial, with the same value.
	/// </summary>
	public enum AdvertisingType
	{
		Interstitial,
		Interstial = Interstitial,
		Video,
		MoreApps
	}
}
