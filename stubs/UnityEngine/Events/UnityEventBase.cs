// Stand-in for UnityEngine.Events.UnityEventBase: a list of runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		private readonly List<Delegate> m_Calls = new List<Delegate>();

		internal void AddCall(Delegate call)
		{
			m_Calls.Add(call);
		}

		// Delegate equality: the same target and method, so a method group removes what it added.
		internal void RemoveCall(Delegate call)
		{
			m_Calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		// A copy, so listeners added or removed while the event runs take effect at the next Invoke.
		internal Delegate[] Calls()
		{
			return m_Calls.ToArray();
		}
	}
}
