/*
 * Idle navigator state that waits for joystick input. A click rotates the elements under the
 * navigator if the model allows it, and the first drag hands the joystick position to the move
 * state. While the state is active, one of two particle effects shows the sign of RotatingPower,
 * and both are hidden on release.
 */
using System.Collections.Generic;
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.UI;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	internal sealed class CrouseNavigatorReadyState : CrouseNavigatorState
	{		
		#region Overrides

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			View.Joystick.SetActive(true);
			Controller.View.Joystick.Clicked 	+=	OnClick;
			Controller.View.Joystick.Moved 		+=	OnDrag;

			View.RotatingParticlesInClockSide.gameObject.SetActive(Model.RotatingPower > 0);
			View.RotatingParticlesInViseVersa.gameObject.SetActive(Model.RotatingPower < 0);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			Controller.View.Joystick.Clicked -= 	OnClick;
			Controller.View.Joystick.Moved -= 		OnDrag;

			View.RotatingParticlesInClockSide.gameObject.SetActive(false);
			View.RotatingParticlesInViseVersa.gameObject.SetActive(false);
		}

		#endregion
		
		private void OnClick()
		{
			if (Model.CanRotate)
				TryRotateElements();
		}

		private void TryRotateElements ()
		{
			var targetElements = Controller.Strategy.GetTargetElements();

			if (CanRotate (targetElements))
				Controller.StateMachine.ApplyState<CrouseRotateState> (targetElements, false);
		}

		private void OnDrag (Vector2 position)
		{
			if (Model.CanMove)
				Controller.StateMachine.ApplyState<CrouseMoveState> (position);
		}

		/// <summary>
		/// Returns true only when no non-null target is immovable and at least one target is
		/// non-null; an empty list gives 0 &lt; 0, so false. For [null, a, null, b] with a and b
		/// movable, nulls is 2, which is under 4, so the result is true.
		/// </summary>
		public static bool CanRotate (List<CrousePuzzleElementController> targetPuzzleElements)
		{
			int nulls = 0;

			foreach (var item in targetPuzzleElements)
			{
				if (item == null)
				{
					nulls++;
					continue;
				}

				if (!item.CanMoveElement)
					return false;
			}

			return nulls < targetPuzzleElements.Count;
		}
	}
}
