/*
 * Counts frames over half-second windows of real time.
 */
using UnityEngine;

namespace SyroLio.UI.Diagnostics
{
	/// <summary>
	/// Counts frames and reports the frame rate every half second.
	/// </summary>
	public sealed class FPSCounterAttribute : DiagnosticAttribute
	{
		private const float kInterval = 0.5f;

		private int _frames;
		/// <summary>
		/// Real time, so a changed Time.timeScale does not skew the rate.
		/// </summary>
		private float _startTime;
		private float _fps;

		public override void OnStart()
		{
			_startTime = Time.realtimeSinceStartup;
		}

		public override void OnUpdate()
		{
			_frames++;
			float elapsed = Time.realtimeSinceStartup - _startTime;
			if (elapsed >= kInterval)
			{
				// Thirty frames in 0.5 seconds gives 60.
				_fps = _frames / elapsed;
				_frames = 0;
				_startTime = Time.realtimeSinceStartup;
			}
		}

		public override string ToString()
		{
			// Shows FPS: 0.0 until the first window closes.
			return string.Format("FPS: {0:0.0}", _fps);
		}
	}
}
