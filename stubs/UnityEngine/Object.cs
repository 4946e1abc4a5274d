// Stands in for UnityEngine.Object: names, null checks that see destroyed objects, find, instantiate and destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool IsDestroyed;

		public string name
		{
			// A destroyed object still gives its name here, while Unity throws for it.
			get
			{
				Component component = this as Component;
				if (component == null)
				{
					return _name;
				}
				return ReferenceEquals(component.GameObjectRef, null) ? null : component.GameObjectRef.name;
			}
			set
			{
				Component component = this as Component;
				if (component == null)
				{
					_name = value;
				}
				else if (!ReferenceEquals(component.GameObjectRef, null))
				{
					component.GameObjectRef.name = value;
				}
			}
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.IsDestroyed;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).GameObjectRef;
			go.transform.root.gameObject.KeepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>Active objects only.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in Engine.FindActive(type))
			{
				return found;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.FindActive(typeof(T)))
			{
				found.Add((T)o);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}
	}
}
