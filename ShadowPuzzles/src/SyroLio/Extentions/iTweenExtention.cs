/*
 * Adds a ValueTo extension on GameObject that packs the tween settings into the Hashtable
 * iTween.ValueTo reads and starts the tween on that object; the update and optional completion
 * callbacks go to iTween only as method names.
 */
using UnityEngine;
using System.Collections;
using System;

namespace SyroLio.Extentions
{
	static public class iTweenExtention
	{
		static public void ValueTo(this GameObject go, float from, float to, iTween.EaseType easeType, float time, float delay, Action<float> updateMethod, Action completeMethod = null, bool ignoreTimeScale = false)
		{
			Hashtable param = new Hashtable();
			param.Add("from", from);
			param.Add( "to", to);
			param.Add( "easetype", easeType);
            param.Add( "time", time);
            param.Add( "delay", delay);
            param.Add( "onupdate", updateMethod.Method.Name);
			param.Add( "ignoretimescale", ignoreTimeScale);
			if( completeMethod != null)
			{
				param.Add( "oncomplete", completeMethod.Method.Name);
			}
			iTween.ValueTo(go, param);
		}
	}
}
