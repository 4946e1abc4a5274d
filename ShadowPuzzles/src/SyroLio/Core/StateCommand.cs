using System;
using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// Base of states and commands: a component on its host GameObject. A state starts at once (ApplyState), a
	/// command on its next Start or Update after Execute returns. FinishCommand ends the run once: it releases the
	/// resources, completes the AsyncToken, hands a finished current state to the container's Next and removes the
	/// component, except for a [Singletone] command, which stays to be reused.
	/// </summary>
	public abstract class StateCommand : MonoScheduledBehaviour
	{
		private bool _isPending;
		private object[] _pendingArgs;

		protected StateCommand()
		{
			IsReleased = true;
		}

		public bool IsRunning { get; private set; }

		public bool FinishedWithSuccess { get; private set; }

		public AsyncToken<StateCommand> AsyncToken { get; private set; }

		internal StateMachine Owner { get; private set; }

		protected virtual void OnStart(object[] args)
		{
		}

		protected virtual void OnUpdate()
		{
		}

		protected override void Start()
		{
			base.Start();
			StartPending();
		}

		protected override void Update()
		{
			StartPending();
			base.Update();
			if (IsRunning)
				OnUpdate();
		}

		protected void FinishCommand(bool success = true)
		{
			if (!IsRunning)
				return;

			FinishedWithSuccess = success;
			ReleaseResources();
			CompleteToken(success);
			if (Owner != null && Owner.State == this)
				Owner.Container.Next(this);
			if (!IsSingletone(GetType()))
				Destroy(this);
		}

		/// <summary>
		/// Ends a running command from outside, as FinishCommand does.
		/// </summary>
		public void Terminate(bool success)
		{
			FinishCommand(success);
		}

		internal override void ReleaseResources()
		{
			IsRunning = false;
			_isPending = false;
			base.ReleaseResources();
		}

		internal virtual void CreateToken()
		{
			AsyncToken = new AsyncToken<StateCommand>();
		}

		internal virtual void CompleteToken(bool success)
		{
			AsyncToken.Complete(this, success);
		}

		/// <summary>
		/// Binds the command to its machine (null for a MonoCommand); a new run gets a new token, a running one keeps
		/// its token.
		/// </summary>
		internal void Prepare(StateMachine owner)
		{
			Owner = owner;
			if (!IsRunning && !_isPending)
				CreateToken();
		}

		internal void Run(object[] args)
		{
			IsRunning = true;
			IsReleased = false;
			FinishedWithSuccess = false;
			OnStart(args);
		}

		internal void Stop()
		{
			ReleaseResources();
			Destroy(this);
		}

		/// <summary>
		/// Adds the command to host, or takes the [Singletone] one already there, and starts it later.
		/// </summary>
		internal static StateCommand Launch(GameObject host, StateMachine owner, Type type, object[] args)
		{
			StateCommand command = null;
			if (IsSingletone(type))
				command = (StateCommand)host.GetComponent(type);
			if (command == null)
				command = (StateCommand)host.AddComponent(type);

			command.Prepare(owner);
			command._isPending = true;
			command._pendingArgs = args;
			return command;
		}

		private static bool IsSingletone(Type type)
		{
			return type.IsDefined(typeof(SingletoneAttribute), true);
		}

		private void StartPending()
		{
			if (!_isPending)
				return;

			_isPending = false;
			Run(_pendingArgs);
		}
	}
}
