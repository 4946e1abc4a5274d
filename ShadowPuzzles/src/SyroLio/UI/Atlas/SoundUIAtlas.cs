namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sprite names of the SoundUI atlas.
	/// </summary>
	public static class SoundUIAtlas
	{
		public const string Button_Sound = "Button_Sound";
		public const string Button_SoundOFF = "Button_SoundOFF";
		public const string Button_Music = "Button_Music";
		public const string Button_MusicOFF = "Button_MusicOFF";
	}
}
