using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// Owner of a StateMachine: states and commands are added as components to GameObject, and Next is called when
	/// the current state finishes itself.
	/// </summary>
	public interface IStateMachineContainer
	{
		GameObject GameObject { get; }

		void Next(StateCommand previousState);
	}
}
