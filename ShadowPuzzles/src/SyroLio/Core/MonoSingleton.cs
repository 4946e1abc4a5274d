using System;
using SyroLio.UI;
using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// Instance binds the live T: one already in the scene, or else a new object kept across scene loads. Init runs
	/// once when an instance is bound. A destroyed instance reads as missing and is bound again on the next access.
	/// A type marked [CustomInitializedMono] gets an instance only through Initialize.
	/// </summary>
	public abstract class MonoSingleton<T> : MGComponent where T : MonoSingleton<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null && !typeof(T).IsDefined(typeof(CustomInitializedMonoAttribute), true))
					Initialize();
				return _instance;
			}
		}

		public static void Initialize()
		{
			if (_instance != null)
				return;

			T instance = FindObjectOfType<T>();
			if (instance == null)
			{
				GameObject gameObject = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(gameObject);
				instance = gameObject.AddComponent<T>();
			}
			// Bound before Init, so Init and what it starts can already use Instance.
			_instance = instance;
			((MonoSingleton<T>)instance).Init();
		}

		protected virtual void Init()
		{
		}
	}
}
