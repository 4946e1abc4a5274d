/*
 * Base controller for one puzzle piece. It binds a PuzzleElementInfo model to its view, places the
 * view at the cell position given by GetTargetPos and runs a state machine for idle, moving,
 * freeze and unfreeze. Subclasses change the layout by overriding GetTargetPos and change
 * movability by overriding CanMoveElement. Setting Model is what places the piece and makes it
 * clickable.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.Commands;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Elements
{
	public abstract class PuzzleElementController : MGComponent, IStateMachineContainer
	{
		/// <summary>
		/// Raised by the ready state with this controller when the view is pressed.
		/// </summary>
		public Action<PuzzleElementController> Clicked;
		public readonly StateMachine StateMachine;

		[SerializeField] internal PuzzleElementView View;

		private PuzzleElementInfo _model;
		public PuzzleElementInfo Model 
		{
			get
			{
				return _model;
			}
			set
			{
				// Assigning the model always runs OnApplyModel, which snaps the view to its cell
				// and resets the state machine to ready.
				_model = value;
				OnApplyModel(_model);
			}
		}

		/// <summary>
		/// Only CanMoveElement reads this; the freeze and unfreeze commands set it.
		/// </summary>
		public bool IsElementFreezed { private get; set; }

		public virtual bool CanMoveElement { get { return !IsElementFreezed; } }

		public PositionInField Position 
		{
			get
			{
				return Model.Position;
			}
			set
			{
				// Writes the model directly and marks it changed, with no animation; Move animates
				// instead.
				Model.Position = value;
				Model.SetChanged();
			}
		}

		public int Type 
		{
			get
			{
				return Model.Type;
			}

			set
			{
				Model.Type = value;
				Model.SetChanged();
			}
		}

		public PuzzleElementController()
		{
			StateMachine = new StateMachine(this);
		}

		public virtual void Next(StateCommand previousState)
		{

		}

		public UnityEngine.GameObject GameObject { get { return gameObject; } }

		public void Move(PositionInField pos, float time)
		{
			StateMachine.ApplyState<PuzzleElementMovingState>(pos, time);
		}

		public virtual Vector3 GetTargetPos(PositionInField pos)
		{
			return MonoSingleton<FieldController>.Instance.GetPosForElement(pos);
		}

		public void FreezeElement(float animTime)
		{
			StateMachine.Execute<PuzzleElementFreezeCommand>(animTime);
		}

		public void UnfreezeElement(float animTime)
		{
			StateMachine.Execute<PuzzleElementUnfreezeCommand>(animTime);
		}

		public virtual void PlaySelectItemAnim()
		{
		}

		protected virtual void OnApplyModel(PuzzleElementInfo model)
		{
			// A null model leaves the view and its state unchanged.
			if (model == null)
				return;
			View.Model = Model;
			View.CachedTransform.position = GetTargetPos(Model.Position);
			StateMachine.ApplyState<PuzzleElementReadyState>();
		}
	}
}
