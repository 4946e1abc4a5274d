// Stands in for Unity's art and sound assets: Sprite, Texture2D, AudioClip and AnimationClip, blank and named.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		internal Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class Texture2D : Object
	{
		internal Texture2D()
		{
		}
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip()
		{
		}

		/// <summary>Seconds; a blank clip lasts none.</summary>
		public float length { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		/// <summary>Seconds; a blank clip lasts none.</summary>
		public float length { get; internal set; }
	}
}
