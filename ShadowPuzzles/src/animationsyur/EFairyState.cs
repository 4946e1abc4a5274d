/*
 * Fairy moods, which FairyState entries select through StateType.
 */
namespace animationsyur
{
	public enum EFairyState
	{
		Idle,
		Happy,
		Sad,
		Point,
		Celebration,
		GetSad
	}
}
