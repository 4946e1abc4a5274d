using System;
using System.IO;
using ShadowPuzzles.UI.FairyStore;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.Menu;
using UnityEngine;

namespace ShadowPuzzles.Tests
{
	/// <summary>
	/// A fresh stand-in engine over a new documents folder; the data folder is the build output, which holds GameData.
	/// </summary>
	internal static class TestEngine
	{
		public static string Start(string documents = null)
		{
			EngineHost.Reset();
			documents = documents ?? Path.Combine(Path.GetTempPath(), "sp-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(documents);
			EngineHost.SetFolders(AppContext.BaseDirectory, documents);
			return documents;
		}

		public static void Frames(int count, float delta = 1f / 60f)
		{
			for (int i = 0; i < count; i++)
				EngineHost.RunFrame(delta);
		}

		public static AppController StartApp()
		{
			AppController controller = AppController.Instance;
			for (int i = 0; i < 10 && !controller.IsReady; i++)
				Frames(1);
			return controller;
		}

		/// <summary>A fresh engine at the Menu, with the scenes it leads to registered as the Player does.</summary>
		public static string StartMenu(string documents = null)
		{
			documents = Start(documents);
			EngineHost.RegisterScene("Menu", typeof(MenuSceneController));
			EngineHost.RegisterScene("Map", typeof(MapSceneController));
			EngineHost.RegisterScene("FairyStore", typeof(FairyStoreSceneController));
			EngineHost.LoadScene("Menu");
			Frames(10);
			return documents;
		}

		/// <summary>The object named so under root, itself included.</summary>
		public static GameObject Find(Component root, string name)
		{
			foreach (Transform t in root.gameObject.GetComponentsInChildren<Transform>(true))
			{
				if (t.gameObject.name == name)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>A tap on the object, then frames for what it starts.</summary>
		public static void Click(GameObject target, int frames = 10)
		{
			EngineHost.Click(target);
			Frames(frames);
		}

		public static void Click(Component root, string name, int frames = 10)
		{
			Click(Find(root, name), frames);
		}

		/// <summary>The Escape (back) key pressed for one frame, then frames for what it starts.</summary>
		public static void Escape()
		{
			EngineHost.SetKey(KeyCode.Escape, true);
			Frames(1);
			EngineHost.SetKey(KeyCode.Escape, false);
			Frames(10);
		}
	}
}
