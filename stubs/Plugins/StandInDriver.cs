// Part of the plug-in stand-ins: a hidden object, kept across scenes, that delivers the plug-ins' answers on a later frame on the main thread.
using System;
using System.Collections;
using UnityEngine;

internal sealed class StandInDriver : MonoBehaviour
{
	private static StandInDriver _instance;

	internal static void Later(Action answer)
	{
		if (_instance == null)
		{
			var holder = new GameObject("PluginStandIns");
			UnityEngine.Object.DontDestroyOnLoad(holder);
			_instance = holder.AddComponent<StandInDriver>();
		}
		_instance.StartCoroutine(AfterFrame(answer));
	}

	private static IEnumerator AfterFrame(Action answer)
	{
		yield return null;
		answer();
	}
}
