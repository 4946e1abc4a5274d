using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// A state or command of a component container; Controller is that container.
	/// </summary>
	public abstract class StateWithComponentCommand<T> : StateCommand where T : Component, IStateMachineContainer
	{
		public T Controller
		{
			get { return (T)Owner.Container; }
		}
	}
}
