// Stands in for UnityEngine.Component: a part of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		/// <summary>The object a component being constructed belongs to, so its constructor already sees it.</summary>
		[ThreadStatic]
		internal static GameObject Pending;
		internal GameObject GameObjectRef;

		public Component()
		{
			GameObjectRef = Pending;
			Pending = null;
		}

		public GameObject gameObject { get { return GameObjectRef; } }
		public Transform transform { get { return GameObjectRef.transform; } }

		public T GetComponent<T>()
		{
			return GameObjectRef.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return GameObjectRef.GetComponentInChildren<T>();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			GameObjectRef.GetComponentsInChildren(includeInactive, result);
		}
	}
}
