using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// MonoBehaviour with one timer: ScheduleUpdate calls OnScheduledUpdate once or repeatedly after an interval
	/// (0 means every frame); OnReleaseResources runs once when the object is destroyed.
	/// </summary>
	public abstract class MonoScheduledBehaviour : MonoBehaviour
	{
		private Transform _cachedTransform;
		private bool _isScheduled;
		private bool _isRepeat;
		private float _interval;
		private float _elapsed;

		public Transform CachedTransform
		{
			get
			{
				if (_cachedTransform == null)
					_cachedTransform = transform;
				return _cachedTransform;
			}
		}

		protected virtual void Start()
		{
		}

		protected virtual void Update()
		{
			if (!_isScheduled)
				return;

			_elapsed += Time.deltaTime;
			if (_elapsed < _interval)
				return;

			// A one-shot is cleared before the call, so OnScheduledUpdate may schedule again.
			_elapsed = 0;
			_isScheduled = _isRepeat;
			OnScheduledUpdate();
		}

		protected virtual void OnScheduledUpdate()
		{
		}

		protected virtual void OnReleaseResources()
		{
		}

		/// <summary>
		/// Replaces the current schedule unless leaveOldScheduled is set and one is pending.
		/// </summary>
		protected void ScheduleUpdate(float interval, bool repeat = false, bool leaveOldScheduled = false)
		{
			if (leaveOldScheduled && _isScheduled)
				return;

			_isScheduled = true;
			_isRepeat = repeat;
			_interval = interval;
			_elapsed = 0;
		}

		protected void UnscheduleUpdate()
		{
			_isScheduled = false;
		}

		/// <summary>
		/// StateCommand clears it when a run starts and sets it while no run is active.
		/// </summary>
		internal bool IsReleased { get; set; }

		internal virtual void ReleaseResources()
		{
			if (IsReleased)
				return;

			IsReleased = true;
			UnscheduleUpdate();
			OnReleaseResources();
		}

		private void OnDestroy()
		{
			ReleaseResources();
		}
	}
}
