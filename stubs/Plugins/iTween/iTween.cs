// Stands in for the iTween tweening script: ValueTo with its Hashtable keys, Stop and the ease curves the game names.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType
	{
		linear,
		easeInExpo,
		easeOutExpo,
		easeOutCubic,
		easeOutBack,
		easeOutBounce
	}

	/// <summary>
	/// Keys read: from, to, easetype, time, delay, onupdate and oncomplete (method names called on the
	/// target's components), ignoretimescale.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTweenRunner runner = iTweenRunner.Launch(target, iTweenRunner.Kind.Value, Convert.ToSingle(args["time"]),
			Convert.ToSingle(args["delay"]), (EaseType)args["easetype"], LoopType.none);
		runner.From = Convert.ToSingle(args["from"]);
		runner.To = Convert.ToSingle(args["to"]);
		runner.OnUpdateName = args["onupdate"] as string;
		runner.OnCompleteName = args["oncomplete"] as string;
		runner.IgnoreTimeScale = args["ignoretimescale"] is bool ignore && ignore;
	}

	/// <summary>Ends every tween on this object (not on its children), also those still waiting out their delay.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTweenRunner runner in target.GetComponents<iTweenRunner>())
		{
			runner.Halt();
		}
	}

	internal static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInExpo:
				return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeOutCubic:
				return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutBack:
				const float overshoot = 1.70158f;
				return (t - 1f) * (t - 1f) * ((overshoot + 1f) * (t - 1f) + overshoot) + 1f;
			case EaseType.easeOutBounce:
				return Bounce(t);
			default:
				return t;
		}
	}

	private static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d)
		{
			return n * t * t;
		}
		if (t < 2f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
