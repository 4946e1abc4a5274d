// Stands in for UnityEngine.Input and KeyCode: answers what the host set (EngineHost.SetKey, SetMouse); "Down" and "Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public sealed class Input
	{
		private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
		private static bool _mouseHeld;
		private static bool _mouseReleased;

		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key)
		{
			return Pressed.Contains(key);
		}

		/// <summary>Button 0 is the mouse or the touch.</summary>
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
			else if (!down)
			{
				Held.Remove(key);
			}
		}

		internal static void SetMouse(Vector2 position, bool down)
		{
			if (!down && _mouseHeld)
			{
				_mouseReleased = true;
			}
			_mouseHeld = down;
		}

		internal static void EndFrame()
		{
			Pressed.Clear();
			_mouseReleased = false;
		}

		internal static void Reset()
		{
			Held.Clear();
			EndFrame();
			_mouseHeld = false;
			multiTouchEnabled = true;
		}
	}
}
