// Part of the iTween stand-in: one tween, a hidden component on the tweened GameObject that advances it each frame.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

internal sealed class iTweenRunner : MonoBehaviour
{
	internal enum Kind
	{
		Value,
		Move,
		MoveAdd,
		Scale,
		ShakeScale,
		ShakeRotation
	}

	internal Kind TweenKind;
	internal float Duration;
	internal float Delay;
	internal iTween.EaseType Ease;
	internal LoopType Loop;
	internal bool IgnoreTimeScale;
	internal float From;
	internal float To;
	/// <summary>The end point (Move, Scale) or the offset (MoveAdd, the shakes).</summary>
	internal Vector3 Amount;
	internal string OnUpdateName;
	internal string OnCompleteName;
	internal Action<float> OnUpdate;

	private float _elapsed;
	private bool _running;
	private bool _halted;
	private bool _backwards;
	private Vector3 _start;
	private Vector3 _end;

	internal static iTweenRunner Launch(GameObject target, Kind kind, float duration, float delay, iTween.EaseType ease, LoopType loop)
	{
		iTweenRunner runner = target.AddComponent<iTweenRunner>();
		runner.TweenKind = kind;
		runner.Duration = duration;
		runner.Delay = delay;
		runner.Ease = ease;
		runner.Loop = loop;
		return runner;
	}

	internal void Halt()
	{
		_halted = true;
		Destroy(this);
	}

	private void Update()
	{
		if (_halted)
		{
			return;
		}
		_elapsed += IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (_elapsed < Delay)
		{
			return;
		}
		if (!_running)
		{
			Begin();
		}
		float percentage = Duration > 0f ? (_elapsed - Delay) / Duration : 1f;
		if (percentage < 1f)
		{
			Apply(percentage);
			return;
		}
		Apply(1f);
		if (Loop == LoopType.none)
		{
			Halt();
			if (OnCompleteName != null)
			{
				Send(OnCompleteName, null);
			}
			return;
		}
		_elapsed -= Duration;
		_backwards = Loop == LoopType.pingPong && !_backwards;
	}

	/// <summary>
	/// Takes the start values once the delay is over. A newer tween of the same kind on the object ends the
	/// older one; value tweens run side by side.
	/// </summary>
	private void Begin()
	{
		_running = true;
		if (TweenKind != Kind.Value)
		{
			foreach (iTweenRunner other in gameObject.GetComponents<iTweenRunner>())
			{
				if (other != this && other._running && !other._halted && other.TweenKind == TweenKind)
				{
					other.Halt();
				}
			}
		}
		switch (TweenKind)
		{
			case Kind.Move:
				_start = transform.position;
				_end = Amount;
				break;
			case Kind.MoveAdd:
				_start = transform.position;
				_end = _start + transform.TransformDirection(Amount);
				break;
			case Kind.Scale:
				_start = transform.localScale;
				_end = Amount;
				break;
			case Kind.ShakeScale:
				_start = transform.localScale;
				break;
			case Kind.ShakeRotation:
				_start = transform.localEulerAngles;
				break;
		}
	}

	private void Apply(float percentage)
	{
		float k = iTween.Ease(Ease, percentage);
		if (_backwards)
		{
			k = 1f - k;
		}
		switch (TweenKind)
		{
			case Kind.Value:
				float value = From + (To - From) * k;
				if (OnUpdate != null)
				{
					OnUpdate(value);
				}
				if (OnUpdateName != null)
				{
					Send(OnUpdateName, value);
				}
				break;
			case Kind.Move:
			case Kind.MoveAdd:
				transform.position = _start + (_end - _start) * k;
				break;
			case Kind.Scale:
				transform.localScale = _start + (_end - _start) * k;
				break;
			case Kind.ShakeScale:
				transform.localScale = _start + Shake(percentage);
				break;
			case Kind.ShakeRotation:
				transform.localEulerAngles = _start + Shake(percentage);
				break;
		}
	}

	/// <summary>A random offset within the amount that dies away over the tween and is zero at its end.</summary>
	private Vector3 Shake(float percentage)
	{
		float fade = 1f - percentage;
		return new Vector3(Amount.x * (UnityEngine.Random.value * 2f - 1f) * fade,
			Amount.y * (UnityEngine.Random.value * 2f - 1f) * fade,
			Amount.z * (UnityEngine.Random.value * 2f - 1f) * fade);
	}

	/// <summary>
	/// Calls the named method, with the value where it takes one, on every script of this object that has one,
	/// whatever its access, as Unity's SendMessage does; an object without such a method is skipped.
	/// </summary>
	private void Send(string method, object value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MonoBehaviour receiver in gameObject.GetComponents<MonoBehaviour>())
		{
			MethodInfo found = null;
			for (Type type = receiver.GetType(); type != null && found == null; type = type.BaseType)
			{
				found = Array.Find(type.GetMethods(flags), m => m.Name == method && m.GetParameters().Length <= 1);
			}
			if (found == null)
			{
				continue;
			}
			try
			{
				found.Invoke(receiver, found.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
