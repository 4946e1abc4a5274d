// Stands in for UnityEngine.GameObject: components, activity, tags and calls by method name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		private Transform _transform;
		private bool _activeSelf = true;
		/// <summary>Stands for missing scene or prefab content: lacking Unity components are added on request.</summary>
		internal bool IsPlaceholder;
		/// <summary>A prefab loaded by Resources.Load: never in the scene, only copied.</summary>
		internal bool IsTemplate;
		internal bool KeepOnLoad;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool placeholder)
		{
			this.name = name;
			IsPlaceholder = placeholder;
			_transform = (Transform)Engine.CreateComponent(this, placeholder ? typeof(RectTransform) : typeof(Transform));
			Engine.Objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy { get { return !IsDestroyed && ActiveChain && !_transform.root.gameObject.IsTemplate; } }

		internal bool ActiveChain
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.ParentRef)
				{
					if (!t.GameObjectRef._activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
			{
				return;
			}
			_activeSelf = value;
			Engine.Sync(this);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>On a placeholder, a missing non-abstract Unity component is added blank.</summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			if (IsPlaceholder && !IsDestroyed && Engine.IsEngineType(type) && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				return AddComponent(type);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in Components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		/// <summary>Active objects only, this one first, then its children depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			List<T> found = new List<T>();
			GetComponentsInChildren(false, found);
			if (found.Count > 0)
			{
				return found[0];
			}
			return IsPlaceholder ? GetComponent<T>() : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(includeInactive, found);
			return found.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			Collect(includeInactive, result);
		}

		private void Collect<T>(bool includeInactive, List<T> result)
		{
			if (!includeInactive && !ActiveChain)
			{
				return;
			}
			foreach (Component c in Components)
			{
				if (c is T)
				{
					result.Add((T)(object)c);
				}
			}
			foreach (Transform child in _transform.Children)
			{
				child.GameObjectRef.Collect(includeInactive, result);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Awake and OnEnable run at once on an active object; a placeholder's blank references are filled first.</summary>
		public Component AddComponent(Type componentType)
		{
			Component added;
			Engine.Building++;
			try
			{
				added = AddComponentRaw(componentType);
				if (IsPlaceholder)
				{
					Placeholders.Fill(added);
				}
			}
			finally
			{
				Engine.Building--;
			}
			Engine.Sync(this);
			return added;
		}

		/// <summary>Adds the required components first; no placeholders, no messages.</summary>
		internal Component AddComponentRaw(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (required.Type == typeof(RectTransform))
				{
					UseRectTransform();
				}
				else if (GetComponentRaw(required.Type) == null)
				{
					AddComponentRaw(required.Type);
				}
			}
			if (componentType == typeof(RectTransform))
			{
				UseRectTransform();
				return _transform;
			}
			return Engine.CreateComponent(this, componentType);
		}

		internal Component GetComponentRaw(Type type)
		{
			foreach (Component c in Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>Swaps the Transform for a RectTransform in place, as Unity does when one is required.</summary>
		internal void UseRectTransform()
		{
			Transform old = _transform;
			if (old is RectTransform)
			{
				return;
			}
			RectTransform rect = (RectTransform)Engine.CreateComponent(this, typeof(RectTransform));
			Components.Remove(rect);
			Components[Components.IndexOf(old)] = rect;
			rect.localPosition = old.localPosition;
			rect.localScale = old.localScale;
			rect.localEulerAngles = old.localEulerAngles;
			rect.ParentRef = old.ParentRef;
			if (old.ParentRef != null)
			{
				old.ParentRef.Children[old.ParentRef.Children.IndexOf(old)] = rect;
			}
			foreach (Transform child in old.Children)
			{
				child.ParentRef = rect;
			}
			rect.Children.AddRange(old.Children);
			old.IsDestroyed = true;
			_transform = rect;
		}

		/// <summary>The first active object with the tag; when none carries it, a blank tagged placeholder.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			GameObject blank = new GameObject(tag, true);
			blank.tag = tag;
			return blank;
		}
	}
}
