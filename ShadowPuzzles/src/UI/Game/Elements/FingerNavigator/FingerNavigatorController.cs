/*
 * Lets the player slide puzzle pieces into the single empty cell by tapping them, using a state
 * machine that switches between a ready state, a move state and a stop state. The controller holds
 * the empty cell's position, which the move state swaps with the tapped piece's position. It
 * raises StartChangeOfPuzzlePosition when a move begins and PuzzlesPositionsChanged once the
 * move's animation time has passed. InitializeFinger must set the empty position before
 * TurnOn(true) accepts taps.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements.FingerNavigator.States;

namespace ShadowPuzzles.UI.Game.Elements.FingerNavigator
{
	public class FingerNavigatorController : MGComponent, IStateMachineContainer
	{
		public Action PuzzlesPositionsChanged;
		public Action StartChangeOfPuzzlePosition;
		public readonly StateMachine StateMachine;
		
		/// <summary>
		/// Must stay a field: the move state passes it by ref, which C# does not allow for a
		/// property.
		/// </summary>
		public PositionInField EmptyElementPos;

		public FingerNavigatorController()
		{
			StateMachine = new StateMachine(this);
		}

		public void InitializeFinger(PositionInField emptyElementPos)
		{
			EmptyElementPos = emptyElementPos;
		}

		public virtual void Next(StateCommand previousState)
		{
			 
		}

		public UnityEngine.GameObject GameObject { get { return gameObject; } }
		 
		public virtual void TurnOn(bool on)
		{
			if(on)
				StateMachine.ApplyState<FingerNavigatorReadyState>();
			else
				StateMachine.ApplyState<FingerNavigatorStopState>();
		}

		/// <summary>
		/// Moves the piece at targetPos without the neighbour and freeze checks that a tap goes
		/// through in the ready state.
		/// </summary>
		public virtual void MakeStep(PositionInField targetPos)
		{
			StateMachine.ApplyState<FingerNavigatorMoveElementsState>(MonoSingleton<FieldController>.Instance.GetElementByPos(targetPos));
		}
	}
}
