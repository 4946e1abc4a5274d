// Stand-in for UnityEngine.UI.Slider: a value kept within its range; a change fires onValueChanged. A press or drag sets
// the value from where the pointer lies across the slider's width (Unity's default 160 when the view gives none).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IPointerDownHandler, IDragHandler
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();

		private float m_MinValue;
		private float m_MaxValue = 1f;
		private float m_Value;

		public float minValue
		{
			get { return m_MinValue; }
			set
			{
				m_MinValue = value;
				Set(m_Value);
			}
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				m_MaxValue = value;
				Set(m_Value);
			}
		}

		public float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			OnDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (IsInteractable())
			{
				float width = ((RectTransform)transform).sizeDelta.x > 0f ? ((RectTransform)transform).sizeDelta.x : 160f;
				float along = (Camera.main.ScreenToWorldPoint(eventData.position).x - transform.position.x) / width + 0.5f;
				Set(m_MinValue + (m_MaxValue - m_MinValue) * along);
			}
		}

		private void Set(float input)
		{
			float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value != newValue)
			{
				m_Value = newValue;
				onValueChanged.Invoke(newValue);
			}
		}
	}
}
