// Stand-in for UnityEngine.UI.Image: shows a sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
