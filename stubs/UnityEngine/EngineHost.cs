// Part of the Unity stand-in: the calls only the host (examples/Player) and the tests make, to do what the Unity player does.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The name of the scene built last.</summary>
		public static string LoadedScene { get { return Engine.LoadedScene; } }

		/// <summary>The roots of the running scene, kept ones included, in creation order.</summary>
		public static List<GameObject> RootObjects
		{
			get
			{
				return Engine.Objects.FindAll(go => !go.IsDestroyed && go.transform.ParentRef == null && !go.IsTemplate);
			}
		}

		/// <summary>dataPath holds GameData; persistentDataPath is the documents folder.</summary>
		public static void SetFolders(string dataPath, string persistentDataPath)
		{
			Application.dataPath = dataPath;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reset();
		}

		/// <summary>A scene built as an EventSystem object and an object named like the scene carrying rootComponentType.</summary>
		public static void RegisterScene(string name, Type rootComponentType)
		{
			Engine.Scenes[name] = rootComponentType;
		}

		/// <summary>As Application.LoadLevel: built at the next frame.</summary>
		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
		}

		/// <summary>One frame: time, scene load, Start, Update, coroutines, LateUpdate, OnGUI, then the destroys.</summary>
		public static void RunFrame(float deltaSeconds)
		{
			Engine.RunFrame(deltaSeconds);
		}

		/// <summary>A fresh engine: every object gone without messages; scenes, time, input, screen, log handlers and read PlayerPrefs cleared.</summary>
		public static void Reset()
		{
			Engine.Reset();
		}

		/// <summary>Holds or lets go of a key (Escape is the phone's back key).</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		/// <summary>Moves the pointer (screen pixels) and holds or lets go of button 0, the touch.</summary>
		public static void SetMouse(Vector2 position, bool buttonDown)
		{
			Input.SetMouse(position, buttonDown);
		}

		// The pointer calls below also set Input's button 0; the UI gets them at the next frame, before the Updates.

		/// <summary>A tap on the object (down and up at its position).</summary>
		public static void Click(GameObject target)
		{
			Vector2 position = target.transform.position;
			Input.SetMouse(position, true);
			Input.SetMouse(position, false);
			Engine.PendingInput.Add(() => PointerInput.Click(target));
		}

		public static void Press(GameObject target, Vector2 position)
		{
			Input.SetMouse(position, true);
			Engine.PendingInput.Add(() => PointerInput.Press(target, position));
		}

		public static void Drag(GameObject target, Vector2 position)
		{
			Input.SetMouse(position, true);
			Engine.PendingInput.Add(() => PointerInput.Drag(target, position));
		}

		public static void Release(GameObject target, Vector2 position)
		{
			Input.SetMouse(position, false);
			Engine.PendingInput.Add(() => PointerInput.Release(target, position));
		}

		/// <summary>Types the text into the object's input field, ending the edit.</summary>
		public static void Type(GameObject target, string text)
		{
			Engine.PendingInput.Add(() => PointerInput.Type(target, text));
		}

		/// <summary>Whether the object would take pointer input now (for listing what can be clicked).</summary>
		public static bool TakesInput(GameObject target)
		{
			return PointerInput.TakesInput(target);
		}
	}
}
