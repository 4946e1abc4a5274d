// Stands in for the global iTweenExtensions helpers: GameObject extension methods that start iTween tweens.
using System;
using UnityEngine;

public static class iTweenExtensions
{
	/// <summary>Moves to a world position.</summary>
	public static void MoveTo(this GameObject target, Vector3 position, float time, float delay = 0f,
		iTween.EaseType easeType = iTween.EaseType.easeOutExpo, LoopType loopType = LoopType.none)
	{
		iTweenRunner.Launch(target, iTweenRunner.Kind.Move, time, delay, easeType, loopType).Amount = position;
	}

	/// <summary>Moves by an offset in the object's own space (its rotation applies).</summary>
	public static void MoveAdd(this GameObject target, Vector3 offset, float time, float delay = 0f,
		iTween.EaseType easeType = iTween.EaseType.easeOutExpo, LoopType loopType = LoopType.none)
	{
		iTweenRunner.Launch(target, iTweenRunner.Kind.MoveAdd, time, delay, easeType, loopType).Amount = offset;
	}

	/// <summary>Tweens the local scale.</summary>
	public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay = 0f,
		iTween.EaseType easeType = iTween.EaseType.easeOutExpo, LoopType loopType = LoopType.none)
	{
		iTweenRunner.Launch(target, iTweenRunner.Kind.Scale, time, delay, easeType, loopType).Amount = scale;
	}

	/// <summary>Called every frame: one damped step of the world position toward the target; no tween is kept.</summary>
	public static void MoveUpdate(this GameObject target, Vector3 position, float time)
	{
		Transform transform = target.transform;
		transform.position = transform.position + (position - transform.position) * Math.Min(1f, Time.deltaTime / time);
	}

	/// <summary>Shakes the local scale by up to the amount, settling back on the original scale.</summary>
	public static void ShakeScale(this GameObject target, Vector3 amount, float time, float delay)
	{
		iTweenRunner.Launch(target, iTweenRunner.Kind.ShakeScale, time, delay, iTween.EaseType.linear, LoopType.none).Amount = amount;
	}

	/// <summary>Shakes the local rotation by up to the amount in degrees, settling back on the original rotation.</summary>
	public static void ShakeRotation(this GameObject target, Vector3 amount, float time, float delay)
	{
		iTweenRunner.Launch(target, iTweenRunner.Kind.ShakeRotation, time, delay, iTween.EaseType.linear, LoopType.none).Amount = amount;
	}

	/// <summary>
	/// Tweens a number and hands each step to the delegate. The delegate comes before the delay so that a
	/// positional call with a delay still goes to SyroLio.Extentions.iTweenExtention.ValueTo.
	/// </summary>
	public static void ValueTo(this GameObject target, float from, float to, iTween.EaseType easeType, float time,
		Action<float> onUpdateDelegate, float delay = 0f)
	{
		iTweenRunner runner = iTweenRunner.Launch(target, iTweenRunner.Kind.Value, time, delay, easeType, LoopType.none);
		runner.From = from;
		runner.To = to;
		runner.OnUpdate = onUpdateDelegate;
	}
}
