using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// A command with no container: Execute hosts it on an app-wide object kept across scenes, or, for
	/// [MonoCommandScopeScene], on an object of the current scene that ends with it.
	/// </summary>
	public abstract class MonoCommand : StateCommand
	{
		private static GameObject _appHost;
		private static GameObject _sceneHost;

		public static T Execute<T>(params object[] args) where T : StateCommand
		{
			GameObject host;
			if (typeof(T).IsDefined(typeof(MonoCommandScopeSceneAttribute), true))
			{
				if (_sceneHost == null)
					_sceneHost = new GameObject("SceneMonoCommands");
				host = _sceneHost;
			}
			else
			{
				if (_appHost == null)
				{
					_appHost = new GameObject("MonoCommands");
					DontDestroyOnLoad(_appHost);
				}
				host = _appHost;
			}
			return (T)Launch(host, null, typeof(T), args);
		}
	}
}
