// Stands in for UnityEngine.Time: the clock the host's frames advance.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float LevelLoadTime;

		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get; private set; }
		/// <summary>Scaled seconds of the current frame.</summary>
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>Unscaled seconds the host's frames have run.</summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>Scaled seconds since the current scene was built.</summary>
		public static float timeSinceLevelLoad { get { return time - LevelLoadTime; } }

		internal static void Advance(float deltaSeconds)
		{
			unscaledDeltaTime = deltaSeconds;
			realtimeSinceStartup += deltaSeconds;
			deltaTime = deltaSeconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
			LevelLoadTime = 0f;
		}
	}
}
