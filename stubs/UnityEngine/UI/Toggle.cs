// Stand-in for UnityEngine.UI.Toggle: a click flips isOn; a change of isOn fires onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		private bool m_IsOn = true;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn != value)
				{
					m_IsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}
}
