namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the BigSoundUI atlas.
	/// </summary>
	public static class BigSoundUIAtlas
	{
		public const string ButtonBig_SoundON = "ButtonBig_SoundON";
		public const string ButtonBig_SoundOFF = "ButtonBig_SoundOFF";
		public const string ButtonBig_MusicON = "ButtonBig_MusicON";
		public const string ButtonBig_MusicOFF = "ButtonBig_MusicOFF";
	}
}
