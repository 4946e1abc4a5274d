// Stands in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, GUIStyleState, GUIUtility): nothing is drawn and nothing is pressed.
namespace UnityEngine
{
	/// <summary>
	/// Button always returns false, unlike Unity, which returns true when clicked, so code in its
	/// branch never runs here.
	/// </summary>
	public class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		public static Color backgroundColor { get; set; } = Color.white;

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return false;
		}

		public static void Box(Rect position, string text)
		{
		}

		public static string TextField(Rect position, string text)
		{
			return text;
		}
	}

	public sealed class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void Label(string text)
		{
		}
	}

	public sealed class GUISkin
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public sealed class GUIStyle
	{
		public GUIStyle()
		{
		}

		/// <summary>
		/// Copies only fontSize and the four text colors, while Unity's copy takes every style
		/// setting.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
			active.textColor = other.active.textColor;
			focused.textColor = other.focused.textColor;
			hover.textColor = other.hover.textColor;
		}

		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; } = Color.white;
	}

	public sealed class GUIUtility
	{
		/// <summary>Non-public, as in Unity 4, where the code reaches it by reflection.</summary>
		private static string systemCopyBuffer { get; set; }
	}
}
