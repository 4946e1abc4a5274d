// Stands in for UnityEngine.Resources: loads prefabs from plain descriptions (see Engine/PrefabLoader.cs) or as blanks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// A GameObject or component type gives the prefab (an inactive template until instantiated, the same one on every
		/// call); any other type a blank asset of that type named after the path's last segment.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			bool prefab = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
			string key = prefab ? path : path + "|" + systemTypeInstance.FullName;
			Object found;
			if (!Cache.TryGetValue(key, out found))
			{
				if (prefab)
				{
					found = PrefabLoader.Load(path);
				}
				else
				{
					found = (Object)Activator.CreateInstance(systemTypeInstance, true);
					found.name = path.Substring(path.LastIndexOf('/') + 1);
				}
				Cache[key] = found;
			}
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				return ((GameObject)found).GetComponentRaw(systemTypeInstance);
			}
			return found;
		}
	}
}
