// Part of the Unity stand-in: Instantiate, a copy of an object with its children, components and serialized values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Each copied component is made with its constructor. Then game components get their serialized fields
	/// (public and not [NonSerialized], or [SerializeField]) and Unity components all their fields. References into the
	/// copied hierarchy point to the copies, also inside lists and arrays; a UnityEvent becomes a fresh empty one.
	/// The copy is a root at the original's world position, awoken at once when active.
	/// </summary>
	internal static class Cloner
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Nested [Serializable] class values are copied seven levels deep here, while Unity's
		/// serializer goes down to ten levels.
		/// </summary>
		private const int MaxDepth = 7;

		internal static Object Clone(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.GameObjectRef : original as GameObject;
			if (source == null)
			{
				// An asset that is not on a GameObject comes back blank here: a new instance whose
				// only set value is its name. Unity's Instantiate copies the asset's serialized
				// data.
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Engine.Building++;
			try
			{
				root = CopyTree(source, null, copies);
				root.name = source.name + "(Clone)";
				root.transform.localPosition = source.transform.position;
				root.transform.localEulerAngles = source.transform.eulerAngles;
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(copies))
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields((Component)pair.Key, (Component)pair.Value, copies);
					}
				}
			}
			finally
			{
				Engine.Building--;
			}
			Engine.Sync(root);
			return component != null ? (Object)copies[component] : root;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> copies)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform);
			go.IsPlaceholder = source.IsPlaceholder;
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			if (source.transform is RectTransform)
			{
				((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			}
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			foreach (Component c in source.Components)
			{
				if (!(c is Transform))
				{
					copies[c] = Engine.CreateComponent(go, c.GetType());
				}
			}
			foreach (Transform child in source.transform.Children)
			{
				CopyTree(child.GameObjectRef, go.transform, copies);
			}
			return go;
		}

		private static void CopyFields(Component source, Component copy, Dictionary<object, object> copies)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = Engine.IsEngineType(t);
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					object value;
					if ((engine || Placeholders.IsSerialized(field)) && CopyValue(field.GetValue(source), engine, copies, 0, out value))
					{
						field.SetValue(copy, value);
					}
				}
			}
			if (source is Behaviour)
			{
				((Behaviour)copy).enabled = ((Behaviour)source).enabled;
			}
		}

		/// <summary>False when a game field's value is of a kind Unity does not serialize.</summary>
		private static bool CopyValue(object value, bool engine, Dictionary<object, object> copies, int depth, out object copy)
		{
			copy = value;
			// A null value stays null here, also in a game field whose type is a [Serializable]
			// class. Unity's serializer has no null for such fields and gives the copy a new
			// instance.
			if (value == null)
			{
				return true;
			}
			Type type = value.GetType();
			if (value is Object)
			{
				object mapped;
				if (copies.TryGetValue(value, out mapped))
				{
					copy = mapped;
				}
				return true;
			}
			if (value is UnityEventBase)
			{
				copy = Activator.CreateInstance(type, true);
				return true;
			}
			if (type.IsValueType || value is string)
			{
				return true;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				IList list = (IList)value;
				IList copied = type.IsArray ? Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < list.Count; i++)
				{
					object item;
					CopyValue(list[i], engine, copies, depth, out item);
					if (type.IsArray)
					{
						copied[i] = item;
					}
					else
					{
						copied.Add(item);
					}
				}
				copy = copied;
				return true;
			}
			if (!engine && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate) && depth < MaxDepth)
			{
				bool constructible = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
				copy = constructible ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(Declared))
					{
						object fieldCopy;
						if (Placeholders.IsSerialized(field) && CopyValue(field.GetValue(value), false, copies, depth + 1, out fieldCopy))
						{
							field.SetValue(copy, fieldCopy);
						}
					}
				}
				return true;
			}
			return engine;
		}
	}
}
