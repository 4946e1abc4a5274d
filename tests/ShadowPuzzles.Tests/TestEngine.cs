using System;
using System.IO;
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
	}
}
