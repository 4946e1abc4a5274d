// Stands in for UnityEngine.Input and KeyCode: answers what the host set (EngineHost.SetKey, SetMouse); "Down" and "Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public sealed class Input
	{
		private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> Released = new HashSet<KeyCode>();
		private static bool _mouseHeld;
		private static bool _mousePressed;
		private static bool _mouseReleased;

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey(KeyCode key)
		{
			return Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Pressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Released.Contains(key);
		}

		/// <summary>Button 0 is the mouse or the touch.</summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && _mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && _mousePressed;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && _mouseReleased;
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down && Held.Add(key))
			{
				Pressed.Add(key);
			}
			else if (!down && Held.Remove(key))
			{
				Released.Add(key);
			}
		}

		internal static void SetMouse(Vector2 position, bool down)
		{
			mousePosition = position;
			if (down && !_mouseHeld)
			{
				_mousePressed = true;
			}
			else if (!down && _mouseHeld)
			{
				_mouseReleased = true;
			}
			_mouseHeld = down;
		}

		internal static void EndFrame()
		{
			Pressed.Clear();
			Released.Clear();
			_mousePressed = false;
			_mouseReleased = false;
		}

		internal static void Reset()
		{
			Held.Clear();
			EndFrame();
			_mouseHeld = false;
			mousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
