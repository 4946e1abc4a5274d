// Stands in for UnityEngine.AudioSource: plays nothing aloud; a clip "plays" for its length of unscaled time, or on while looping.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool _playing;
		private float _startedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.realtimeSinceStartup - _startedAt < clip.length); }
		}

		public void Play()
		{
			_playing = true;
			_startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			_playing = false;
		}
	}
}
