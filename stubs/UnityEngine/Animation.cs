// Stands in for UnityEngine.Animation (legacy): plays its clip by name for the clip's length of scaled time.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		private float _playingUntil = -1f;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return Time.time < _playingUntil; } }

		/// <summary>Only its own clip is known by name; any other name plays nothing.</summary>
		public bool Play(string animation)
		{
			bool known = clip != null && clip.name == animation;
			_playingUntil = known ? Time.time + clip.length : -1f;
			return known;
		}
	}
}
