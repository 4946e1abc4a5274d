using System.Collections.Generic;
using UnityEngine;

namespace taltetec
{
	/// <summary>
	/// Shows one of a character's interchangeable parts (arms, faces) and hides the others.
	/// </summary>
	public class AnimationItemsManager : MonoBehaviour
	{
		[SerializeField]
		private List<GameObject> _items = new List<GameObject>();

		public void SetItem(int index)
		{
			for (int i = 0; i < _items.Count; i++)
			{
				_items[i].SetActive(i == index);
			}
		}
	}
}
