/// <summary>
/// The music themes; each plays the clip Resources/Sounds/Music/&lt;name&gt;.
/// </summary>
public enum MusicTheme
{
	Game,
	LevelCompleted,
	LevelFailed,
	Menu
}
