using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Utils
{
	/// <summary>
	/// Pointer input over a field: reports the press and every drag point in world units.
	/// </summary>
	public class InputFieldAdapter : MonoBehaviour, IPointerDownHandler, IDragHandler
	{
		public Action<Vector2> PressedDown;
		public Action<Vector2> Moved;

		private bool _isActive = true;

		/// <summary>
		/// Turns the input off without hiding anything.
		/// </summary>
		public void SetActive(bool active)
		{
			_isActive = active;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (_isActive)
			{
				ActionUtils.SafeInvoke(PressedDown, ToWorldPos(eventData.position));
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (_isActive)
			{
				ActionUtils.SafeInvoke(Moved, ToWorldPos(eventData.position));
			}
		}

		private Vector2 ToWorldPos(Vector2 screenPos)
		{
			return Camera.main.ScreenToWorldPoint(screenPos);
		}
	}
}
