// Part of the Unity stand-in: the object lists, lifetimes, the frame loop, coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>Every live GameObject, prefab templates included, in creation order.</summary>
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Type> Scenes = new Dictionary<string, Type>();
		private static readonly List<Object> PendingDestroys = new List<Object>();
		/// <summary>The host's pointer and typing, handed to the UI at the next frame before the Updates, as Unity's input module does.</summary>
		internal static readonly List<Action> PendingInput = new List<Action>();
		private static readonly Dictionary<string, Type> TypesByName = new Dictionary<string, Type>();
		/// <summary>While above zero, objects are being put together: no messages run.</summary>
		internal static int Building;
		internal static int FrameCount;
		internal static string LoadedScene;
		private static string _pendingScene;
		private static bool _unloaded;

		internal static bool IsEngineType(Type type)
		{
			return type.Assembly == typeof(Object).Assembly;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component created;
			Component.Pending = go;
			try
			{
				created = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			finally
			{
				Component.Pending = null;
			}
			created.GameObjectRef = go;
			go.Components.Add(created);
			if (created is MonoBehaviour)
			{
				Behaviours.Add((MonoBehaviour)created);
			}
			return created;
		}

		internal static IEnumerable<Object> FindActive(Type type)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.Components)
				{
					if (type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}

		/// <summary>A component type by its name or full name, from any loaded assembly.</summary>
		internal static Type FindComponentType(string name)
		{
			Type found;
			if (TypesByName.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						found = t;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			TypesByName[name] = found;
			return found;
		}

		/// <summary>Brings the messages of the object and its children in line with their activity: Awake and OnEnable, or OnDisable.</summary>
		internal static void Sync(GameObject go)
		{
			if (Building > 0)
			{
				return;
			}
			foreach (Component c in go.Components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					SyncBehaviour((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.Children.ToArray())
			{
				Sync(child.GameObjectRef);
			}
		}

		internal static void SyncBehaviour(MonoBehaviour b)
		{
			if (Building > 0 || b.IsDestroyed)
			{
				return;
			}
			bool active = b.GameObjectRef.activeInHierarchy;
			if (active && !b.Awoken)
			{
				b.Awoken = true;
				Messages.Call(b, "Awake");
				active = b.GameObjectRef.activeInHierarchy && !b.IsDestroyed;
			}
			bool on = active && b.enabled;
			if (on && !b.EnableCalled)
			{
				b.EnableCalled = true;
				Messages.Call(b, "OnEnable");
			}
			else if (!on && b.EnableCalled)
			{
				b.EnableCalled = false;
				Messages.Call(b, "OnDisable");
			}
			if (!active)
			{
				StopCoroutines(b);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!PendingDestroys.Contains(obj))
			{
				PendingDestroys.Add(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			// A Transform is passed over silently here, while Unity refuses to destroy a Transform
			// and logs an error.
			if (obj.IsDestroyed || obj is Transform)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (go.transform.ParentRef != null)
				{
					go.transform.ParentRef.Children.Remove(go.transform);
					go.transform.ParentRef = null;
				}
				DisableTree(go);
				DestroyTree(go);
			}
			else if (component != null)
			{
				component.GameObjectRef.Components.Remove(component);
				DestroyComponent(component);
			}
			else
			{
				obj.IsDestroyed = true;
			}
		}

		private static void DisableTree(GameObject go)
		{
			foreach (Component c in go.Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.EnableCalled)
				{
					b.EnableCalled = false;
					Messages.Call(b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.Children.ToArray())
			{
				DisableTree(child.GameObjectRef);
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.Children.ToArray())
			{
				DestroyTree(child.GameObjectRef);
			}
			foreach (Component c in go.Components.ToArray())
			{
				DestroyComponent(c);
			}
			go.IsDestroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.EnableCalled)
				{
					b.EnableCalled = false;
					Messages.Call(b, "OnDisable");
				}
				StopCoroutines(b);
				if (b.Awoken)
				{
					Messages.Call(b, "OnDestroy");
				}
			}
			c.IsDestroyed = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in Coroutines)
			{
				if (ReferenceEquals(coroutine.Owner, owner))
				{
					coroutine.Done = true;
				}
			}
		}

		/// <summary>Runs the coroutine until it yields: nested enumerators run on top of it; anything else resumes at the next frame.</summary>
		internal static void Step(Coroutine coroutine)
		{
			coroutine.SteppedFrame = FrameCount;
			while (!coroutine.Done)
			{
				IEnumerator top = coroutine.Routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					coroutine.Done = true;
					return;
				}
				if (!more)
				{
					coroutine.Routines.Pop();
					coroutine.Done = coroutine.Routines.Count == 0;
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					coroutine.Routines.Push((IEnumerator)yielded);
					continue;
				}
				return;
			}
		}

		/// <summary>An unknown scene is reported and the current one stays.</summary>
		internal static AsyncOperation RequestScene(string name)
		{
			if (!Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			_pendingScene = name;
			_unloaded = false;
			return new AsyncOperation();
		}

		/// <summary>Ends the scene's root objects, except those kept with DontDestroyOnLoad.</summary>
		private static void UnloadScene()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.ParentRef == null && !go.KeepOnLoad && !go.IsTemplate)
				{
					DestroyNow(go);
				}
			}
			_unloaded = true;
		}

		/// <summary>
		/// An EventSystem object, as every uGUI scene has, and the registered root component on an object named like the
		/// scene, its blank references filled; then both are awoken.
		/// </summary>
		private static void BuildScene()
		{
			string name = _pendingScene;
			_pendingScene = null;
			LoadedScene = name;
			Time.LevelLoadTime = Time.time;
			GameObject eventSystem;
			GameObject root;
			Building++;
			try
			{
				eventSystem = new GameObject("EventSystem", true);
				eventSystem.AddComponentRaw(typeof(EventSystems.EventSystem));
				root = new GameObject(name, true);
				root.AddComponentRaw(Scenes[name]);
				Placeholders.FillTree(root);
			}
			finally
			{
				Building--;
			}
			Sync(eventSystem);
			Sync(root);
		}

		internal static void RunFrame(float deltaSeconds)
		{
			FrameCount++;
			Time.Advance(deltaSeconds);
			if (_pendingScene != null)
			{
				if (!_unloaded)
				{
					UnloadScene();
				}
				BuildScene();
			}
			RunStarts();
			foreach (Action input in PendingInput.ToArray())
			{
				PendingInput.Remove(input);
				try
				{
					input();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			// Update, LateUpdate and OnGUI run in the order behaviours were created. Unity orders
			// scripts by its script execution order settings.
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (b.Started && b.EnableCalled)
				{
					Messages.Call(b, "Update");
				}
			}
			foreach (Coroutine coroutine in Coroutines.ToArray())
			{
				if (!coroutine.Done && coroutine.SteppedFrame != FrameCount)
				{
					Step(coroutine);
				}
			}
			Coroutines.RemoveAll(c => c.Done);
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (b.Started && b.EnableCalled)
				{
					Messages.Call(b, "LateUpdate");
				}
			}
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (b.Started && b.EnableCalled)
				{
					// OnGUI runs once a frame here, with no event passes. Unity calls it at least
					// twice a frame, for the layout and repaint events, and again for each input
					// event.
					Messages.Call(b, "OnGUI");
				}
			}
			Input.EndFrame();
			while (PendingDestroys.Count > 0)
			{
				Object obj = PendingDestroys[0];
				PendingDestroys.RemoveAt(0);
				DestroyNow(obj);
			}
			if (_pendingScene != null)
			{
				UnloadScene();
			}
			Objects.RemoveAll(go => go.IsDestroyed);
			Behaviours.RemoveAll(b => b.IsDestroyed);
		}

		/// <summary>Start for every enabled behaviour on an active object that has not started, until none is left.</summary>
		private static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours.ToArray())
				{
					if (!b.Started && b.EnableCalled && !b.IsDestroyed)
					{
						b.Started = true;
						any = true;
						Messages.Call(b, "Start");
					}
				}
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects)
			{
				foreach (Component c in go.Components)
				{
					c.IsDestroyed = true;
				}
				go.IsDestroyed = true;
			}
			Objects.Clear();
			Behaviours.Clear();
			Coroutines.Clear();
			PendingDestroys.Clear();
			PendingInput.Clear();
			Scenes.Clear();
			Resources.Cache.Clear();
			Building = 0;
			FrameCount = 0;
			LoadedScene = null;
			_pendingScene = null;
			_unloaded = false;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
		}
	}
}
