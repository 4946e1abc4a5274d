using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
	/// <summary>
	/// Table of transitions: when a state finishes, the machine moves to the pair's next state for success or
	/// for failure. A state with no pair stays where it is.
	/// </summary>
	public class StateFlow
	{
		public sealed class NextStatePair
		{
			public readonly Type State;
			public readonly Type NextOnSuccess;
			public readonly Type NextOnFault;

			public NextStatePair(Type state, Type nextOnSuccess, Type nextOnFault)
			{
				State = state;
				NextOnSuccess = nextOnSuccess;
				NextOnFault = nextOnFault;
			}
		}

		private readonly StateMachine _stateMachine;
		private readonly List<NextStatePair> _pairs = new List<NextStatePair>();

		public StateFlow(IStateMachineContainer container, StateMachine stateMachine)
		{
			_stateMachine = stateMachine;
		}

		public void Add(NextStatePair pair)
		{
			_pairs.Add(pair);
		}

		public void Next(StateCommand previousState)
		{
			NextStatePair pair = _pairs.Find(item => item.State == previousState.GetType());
			if (pair != null)
				_stateMachine.ApplyState(previousState.FinishedWithSuccess ? pair.NextOnSuccess : pair.NextOnFault);
		}
	}
}
