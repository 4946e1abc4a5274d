// Stand-in for UnityEngine.Events.UnityEvent: an event without arguments.
namespace UnityEngine.Events
{
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction call)
		{
			// A listener added twice loses one copy per call here, unlike Unity, which removes
			// every match.
			RemoveCall(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in Calls())
			{
				call();
			}
		}
	}
}
