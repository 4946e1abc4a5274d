// Stands in for UnityEngine.Application: folders, scene loads, quitting and the log handler.
using System;

namespace UnityEngine
{
	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback Handler;

		/// <summary>The folder that holds GameData; the host sets it (by default the program's folder).</summary>
		public static string dataPath { get; internal set; } = AppContext.BaseDirectory;
		/// <summary>The documents folder; the host sets it.</summary>
		public static string persistentDataPath { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The current scene ends at the end of this frame; the next frame builds the named one.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Engine.RequestScene(levelName);
		}

		/// <summary>Tells the host to stop (EngineHost.QuitRequested).</summary>
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		/// <summary>Nothing here opens links.</summary>
		public static void OpenURL(string url)
		{
		}

		/// <summary>Replaces the one handler; null removes it.</summary>
		public static void RegisterLogCallback(LogCallback handler)
		{
			Handler = handler;
		}

		internal static void Reset()
		{
			Handler = null;
			targetFrameRate = -1;
			EngineHost.QuitRequested = false;
		}
	}
}
