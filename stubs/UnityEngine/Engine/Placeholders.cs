// Part of the Unity stand-in: blank stand-ins for the serialized references that missing scenes and prefabs would have set.
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A null serialized field (public and not [NonSerialized], or [SerializeField]) of a game component, or a null public
	/// reference field of a Unity component (ScrollRect.content), gets, in order:
	/// the descendant named like the field (its component of the field's type, added if missing); a component of that
	/// game type on this object or higher up; for a component type T whose GameData/Resources/(T's name).json is shipped
	/// (the prefab PrefabFactory.CreateInstance of T loads), a copy of that prefab as a child named like the field; else a
	/// new child named like the field carrying a component of the field's type (itself filled the same way), or a blank
	/// asset (Sprite, AudioClip...) named like the field. Null strings become empty, null lists and arrays empty. Abstract
	/// field types, and scene root types (EngineHost.RegisterScene) not found higher up, stay null.
	/// </summary>
	internal static class Placeholders
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void FillTree(GameObject go)
		{
			Transform[] children = go.transform.Children.ToArray();
			foreach (Component c in go.Components.ToArray())
			{
				Fill(c);
			}
			foreach (Transform child in children)
			{
				FillTree(child.GameObjectRef);
			}
		}

		internal static bool IsSerialized(FieldInfo field)
		{
			return !field.IsStatic && !field.IsInitOnly && ((field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute), false)) || field.IsDefined(typeof(SerializeField), false));
		}

		internal static void Fill(Component component)
		{
			for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = Engine.IsEngineType(t);
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					if (!IsSerialized(field) || (engine && !(field.IsPublic && typeof(Object).IsAssignableFrom(field.FieldType))) || field.GetValue(component) != null)
					{
						continue;
					}
					Type type = field.FieldType;
					if (type == typeof(string))
					{
						field.SetValue(component, string.Empty);
					}
					else if (type.IsArray)
					{
						field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
					}
					else if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract)
					{
						field.SetValue(component, Activator.CreateInstance(type));
					}
					else if (typeof(Object).IsAssignableFrom(type))
					{
						field.SetValue(component, Blank(component, field.Name, type));
					}
				}
			}
		}

		private static Object Blank(Component owner, string name, Type type)
		{
			GameObject go = owner.GameObjectRef;
			Transform named = FindDescendant(go.transform, name);
			if (named != null)
			{
				return Take(named.GameObjectRef, type);
			}
			if (typeof(Component).IsAssignableFrom(type) && !Engine.IsEngineType(type))
			{
				for (Transform t = go.transform; t != null; t = t.ParentRef)
				{
					foreach (Component c in t.GameObjectRef.Components)
					{
						if (!ReferenceEquals(c, owner) && type.IsInstanceOfType(c))
						{
							return c;
						}
					}
				}
			}
			if (type.IsAbstract || Engine.Scenes.ContainsValue(type))
			{
				return null;
			}
			if (typeof(Component).IsAssignableFrom(type) && File.Exists(Path.Combine(Application.dataPath, "GameData", "Resources", type.Name + ".json")))
			{
				Component shipped = (Component)Cloner.Clone(Resources.Load(type.Name, type));
				shipped.GameObjectRef.name = name;
				shipped.transform.SetParent(go.transform, false);
				return shipped;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject child = new GameObject(name, true);
				child.transform.SetParent(go.transform, false);
				Object taken = Take(child, type);
				FillTree(child);
				return taken;
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		internal static Transform FindDescendant(Transform parent, string name)
		{
			foreach (Transform child in parent.Children)
			{
				if (child.GameObjectRef.name == name)
				{
					return child;
				}
			}
			foreach (Transform child in parent.Children)
			{
				Transform found = FindDescendant(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static Object Take(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type))
			{
				return go;
			}
			Component found = go.GetComponentRaw(type);
			if (found == null && !type.IsAbstract)
			{
				found = go.AddComponentRaw(type);
				Fill(found);
			}
			return found;
		}
	}
}
