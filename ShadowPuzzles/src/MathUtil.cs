using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random picks on UnityEngine.Random.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// Both bounds inclusive: random(0, count - 1) picks an index.
	/// </summary>
	public static int random(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public static float random(float min, float max)
	{
		return Random.Range(min, max);
	}

	public static T random<T>(List<T> list)
	{
		return list[random(0, list.Count - 1)];
	}

	public static bool randomBool
	{
		get { return Random.Range(0, 2) == 0; }
	}
}
