/// <summary>
/// The game's sound effects; each plays the clip Resources/Sounds/Effects/&lt;name&gt;.
/// </summary>
public enum SoundEffect
{
	BallsSwaped,
	BonusApply,
	CrouserReleased,
	CrouserRotated,
	EpisodUnlocked,
	FairyAha,
	PuzzleMoved,
	ShadowAction
}
