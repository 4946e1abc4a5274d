using System;

namespace SyroLio.Core
{
	/// <summary>
	/// Holds the current state of a container. ApplyState replaces it with a new instance started at once;
	/// Execute runs a command beside it. Touches no Unity API until the first ApplyState or Execute.
	/// </summary>
	public sealed class StateMachine
	{
		private readonly IStateMachineContainer _container;

		public StateMachine(IStateMachineContainer container)
		{
			_container = container;
		}

		public event Action<StateMachine> Changed;

		public StateCommand State { get; private set; }

		internal IStateMachineContainer Container
		{
			get { return _container; }
		}

		public T ApplyState<T>(params object[] args) where T : StateCommand
		{
			return (T)ApplyState(typeof(T), args);
		}

		/// <summary>
		/// The new state is current, and Changed raised, before its OnStart runs, so OnStart may apply the next
		/// state itself.
		/// </summary>
		public StateCommand ApplyState(Type stateType, params object[] args)
		{
			if (State != null && State.IsRunning)
				State.Stop();

			StateCommand state = (StateCommand)_container.GameObject.AddComponent(stateType);
			state.Prepare(this);
			State = state;
			if (Changed != null)
				Changed(this);
			state.Run(args);
			return state;
		}

		public T Execute<T>(params object[] args) where T : StateCommand
		{
			return (T)Execute(typeof(T), args);
		}

		public StateCommand Execute(Type commandType, params object[] args)
		{
			return StateCommand.Launch(_container.GameObject, this, commandType, args);
		}
	}
}
