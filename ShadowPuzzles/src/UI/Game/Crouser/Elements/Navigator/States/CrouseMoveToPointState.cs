/*
 * Places the navigator on a given anchor and, once the move time has passed, rotates the elements
 * there automatically. The anchor comes from args[0]. The scheduled update applies the rotate
 * state with autopilot on only when every non-null target can move and at least one target is
 * present; otherwise it leaves the state unchanged.
 */
using UnityEngine;
using ShadowPuzzles.UI.Game.Elements;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	internal sealed class CrouseMoveToPointState : CrouseNavigatorState
	{
		private const float kMovingTime = 0.3f;
		
		#region Overrides

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			Controller.Model.PositionOfUpperLeftAncor = (PositionInField)args[0];
			Controller.View.CachedTransform.position = Controller.GetTargetPos();
			Controller.View.gameObject.MoveTo(Controller.GetTargetPos(), kMovingTime);
			ScheduleUpdate(kMovingTime);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
			List<CrousePuzzleElementController> targetElements = Controller.Strategy.GetTargetElements ();

			if (CrouseNavigatorReadyState.CanRotate(targetElements))
				Controller.StateMachine.ApplyState<CrouseRotateState> (targetElements, true);
		}

		#endregion
	}
}
