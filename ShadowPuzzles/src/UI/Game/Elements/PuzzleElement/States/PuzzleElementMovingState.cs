/*
 * Animates a piece to a target cell and then enters the ready state again. The model's position is
 * written only at the end, so until then lookups by position still see the old cell.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Elements.PuzzleElement.States
{
	public class PuzzleElementMovingState : PuzzleElementState
	{
		private PositionInField _targetPos;
		public PuzzleElementMovingState()
		{
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			// Draws the moving piece above its siblings so it slides over the others.
			View.GetComponent<RectTransform>().SetAsLastSibling();
			_targetPos = (PositionInField)args[0];

			var animTime = (float)args[1];
			Move(animTime);
			// Ends 0.1 s before the tween does, e.g. 0.3 s animation gives 0.2 s, then the
			// position snaps into place.
			ScheduleUpdate(animTime - 0.1f);

		}

		protected virtual void Move(float time)
		{
			View.gameObject.MoveTo(Controller.GetTargetPos(_targetPos), time, easeType: iTween.EaseType.easeOutExpo);
		}

		protected override void OnScheduledUpdate ()
		{
			base.OnScheduledUpdate ();

			iTween.Stop(View.gameObject);
			Model.Position = _targetPos;
			Model.SetChanged();
			CachedTransform.position = Controller.GetTargetPos(_targetPos);
			Controller.StateMachine.ApplyState<PuzzleElementReadyState>();
		}
	}
}
