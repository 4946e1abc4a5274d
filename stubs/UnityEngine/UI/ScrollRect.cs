// Stand-in for UnityEngine.UI.ScrollRect: dragging moves the content and fires onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		public RectTransform content;

		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			content.anchoredPosition += eventData.delta;
			onValueChanged.Invoke(NormalizedPosition());
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		// Unity's normalized position for content anchored at the viewport's top left: 0 at the left, 1 at the top.
		private Vector2 NormalizedPosition()
		{
			Vector2 hidden = content.sizeDelta - GetComponent<RectTransform>().sizeDelta;
			Vector2 position = content.anchoredPosition;
			return new Vector2(hidden.x > 0f ? -position.x / hidden.x : 0f, hidden.y > 0f ? 1f - position.y / hidden.y : 0f);
		}
	}
}
