// Stand-in for Unity's input module: sends the host's pointer and typing to the UI handlers.
using System;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	internal static class PointerInput
	{
		private static PointerEventData s_Data;
		private static GameObject s_Press;
		private static GameObject s_Drag;
		private static bool s_Dragging;
		private static bool s_EligibleForClick;

		// A tap: down, up and click at the object's own position.
		internal static void Click(GameObject target)
		{
			Vector2 position = target.transform.position;
			Press(target, position);
			Release(target, position);
		}

		internal static void Press(GameObject target, Vector2 position)
		{
			if (Blocked(target))
			{
				return;
			}
			s_Data = new PointerEventData(EventSystem.current);
			s_Data.position = position;
			s_Press = ExecuteHierarchy<IPointerDownHandler>(target, handler => handler.OnPointerDown(s_Data));
			if (s_Press == null)
			{
				s_Press = GetEventHandler<IPointerClickHandler>(target);
			}
			s_Drag = GetEventHandler<IDragHandler>(target);
			s_Dragging = false;
			s_EligibleForClick = true;
		}

		// The drag begins at the press point at once (no threshold); as in Unity, a drag handled by another
		// object than the pressed one releases the press and cancels the click.
		internal static void Drag(GameObject target, Vector2 position)
		{
			if (s_Data == null)
			{
				Press(target, position);
			}
			if (s_Data == null || EventSystem.InputBlocked)
			{
				return;
			}
			s_Data.delta = position - s_Data.position;
			if (s_Drag != null && !s_Dragging)
			{
				Execute<IBeginDragHandler>(s_Drag, handler => handler.OnBeginDrag(s_Data));
				s_Dragging = true;
				if (s_Press != s_Drag)
				{
					Execute<IPointerUpHandler>(s_Press, handler => handler.OnPointerUp(s_Data));
					s_EligibleForClick = false;
					s_Press = null;
				}
			}
			s_Data.position = position;
			if (s_Drag != null)
			{
				Execute<IDragHandler>(s_Drag, handler => handler.OnDrag(s_Data));
			}
		}

		// Up goes to the pressed object; the click only when released over that same object.
		internal static void Release(GameObject target, Vector2 position)
		{
			if (s_Data == null || EventSystem.InputBlocked)
			{
				return;
			}
			s_Data.delta = position - s_Data.position;
			s_Data.position = position;
			Execute<IPointerUpHandler>(s_Press, handler => handler.OnPointerUp(s_Data));
			if (s_EligibleForClick && s_Press != null && !Blocked(target) && s_Press == GetEventHandler<IPointerClickHandler>(target))
			{
				Execute<IPointerClickHandler>(s_Press, handler => handler.OnPointerClick(s_Data));
			}
			if (s_Dragging)
			{
				Execute<IEndDragHandler>(s_Drag, handler => handler.OnEndDrag(s_Data));
			}
			s_Data = null;
			s_Press = null;
			s_Drag = null;
		}

		// Typing into an input field ends with onEndEdit, as when the field loses focus.
		internal static void Type(GameObject target, string text)
		{
			if (Blocked(target))
			{
				return;
			}
			foreach (Component component in target.GetComponents<Component>())
			{
				InputField field = component as InputField;
				if (field != null && field.IsInteractable())
				{
					field.Type(text);
				}
			}
		}

		// The object itself handles pointer input or is an interactable control, and nothing blocks it.
		internal static bool TakesInput(GameObject target)
		{
			if (Blocked(target))
			{
				return false;
			}
			foreach (Component component in target.GetComponents<Component>())
			{
				Selectable selectable = component as Selectable;
				if (selectable != null ? selectable.IsInteractable() : (component is IEventSystemHandler && ShouldSend(component)))
				{
					return true;
				}
			}
			return false;
		}

		private static bool Blocked(GameObject target)
		{
			if (EventSystem.InputBlocked || !target.activeInHierarchy)
			{
				return true;
			}
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				foreach (Component component in t.gameObject.GetComponents<Component>())
				{
					CanvasGroup group = component as CanvasGroup;
					if (group != null && group.enabled && !group.blocksRaycasts)
					{
						return true;
					}
				}
			}
			return false;
		}

		private static bool ShouldSend(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		// Calls every enabled handler of that kind on the object.
		private static void Execute<T>(GameObject target, Action<T> send) where T : class, IEventSystemHandler
		{
			if (target == null)
			{
				return;
			}
			foreach (Component component in target.GetComponents<Component>())
			{
				T handler = component as T;
				if (handler != null && ShouldSend(component))
				{
					send(handler);
				}
			}
		}

		// The object, or the nearest parent, that handles that kind of event.
		private static GameObject GetEventHandler<T>(GameObject target) where T : class, IEventSystemHandler
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				foreach (Component component in t.gameObject.GetComponents<Component>())
				{
					if (component is T && ShouldSend(component))
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		private static GameObject ExecuteHierarchy<T>(GameObject target, Action<T> send) where T : class, IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(target);
			Execute(handler, send);
			return handler;
		}
	}
}
