/*
 * Rotates the elements under the navigator around the anchor and reports the change. args[0] is
 * the target list and args[1] the autopilot flag. Each non-null element at index i moves to the
 * strategy's rotated position i, which works because both lists share the order of
 * GetTargetElementsPosition. After the move time, a manual rotation returns to the ready state
 * while an autopilot one keeps the current state; both then raise PuzzlesPositionsChanged.
 */
using SyroLio.Core;
using System.Collections.Generic;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	internal sealed class CrouseRotateState : CrouseNavigatorState
	{
		private bool		_isAutoPilot;

		#region Overrides

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			
			SoundManager.Instance.PlayEffect(SoundEffect.CrouserRotated);

			List<CrousePuzzleElementController> targetElements = args[0] as List<CrousePuzzleElementController>;

			_isAutoPilot = (bool)args [1];

			for (int i = 0; i < targetElements.Count; i++)
			{
				if(targetElements[i] != null)
				{
					PositionInField pos = Controller.Strategy.GetTargetElementsRotatingPosition(i);
					targetElements[i].Move (pos, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
				}
			}

			ScheduleUpdate(AppConfig.AnimationTiming.PuzzleMovingAnimTime);

			Controller.StartChangeOfPuzzlePosition.SafeInvoke ();
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			if (!_isAutoPilot)
				Controller.StateMachine.ApplyState<CrouseNavigatorReadyState>();

			Controller.PuzzlesPositionsChanged.SafeInvoke ();
		}

		#endregion
	}
}
