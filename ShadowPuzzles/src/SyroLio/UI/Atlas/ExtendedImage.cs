using UnityEngine;
using UnityEngine.UI;

namespace SyroLio.UI.Atlas
{
	/// <summary>
	/// Sets the sprite of the Image beside it by its atlas name. The art is not shipped, so the
	/// sprite is a blank one carrying that name.
	/// </summary>
	public class ExtendedImage : MonoBehaviour
	{
		public Image Image
		{
			get { return GetComponent<Image>(); }
		}

		public void SetSprite(string spriteName)
		{
			Sprite sprite = Sprite.Create(null, new Rect(), Vector2.zero);
			sprite.name = spriteName;
			Image.sprite = sprite;
		}
	}
}
