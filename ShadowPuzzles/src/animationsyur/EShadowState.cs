/*
 * Shadow moods, which FairyState entries select through StateShadowType.
 */
namespace animationsyur
{
	public enum EShadowState
	{
		Idle,
		Happy,
		Angry,
		Celebration,
		GetSad,
		Action
	}
}
