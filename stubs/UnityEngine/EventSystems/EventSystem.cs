// Stand-in for UnityEngine.EventSystems.EventSystem: while none is enabled, the UI takes no input.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		public EventSystem()
		{
			s_Systems.Add(this);
		}

		public static EventSystem current
		{
			get
			{
				s_Systems.RemoveAll(system => system == null);
				return s_Systems.Find(system => system.enabled && system.gameObject.activeInHierarchy);
			}
		}

		// As in Unity, input runs through an enabled EventSystem; one existing but none enabled blocks it.
		internal static bool InputBlocked
		{
			get { return current == null && s_Systems.Count > 0; }
		}
	}
}
