/*
 * Drags the crouser navigator with the joystick and snaps it onto a grid anchor on release. Each
 * Moved event sets a target clamped inside the field, and every update eases the view toward it.
 * On release, the cell nearest the navigator's upper-left image becomes the model anchor and the
 * view animates there. The movable target elements are then highlighted, the anchor is reported
 * and the ready state is applied.
 */
using UnityEngine;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	internal sealed class CrouseMoveState : CrouseNavigatorState
	{
		private const float kFinalMoveAnimTime = 0.3f;		
		private const float kMoveUpdateTime = 0.75f;
		
		private Vector2		_upperRightBoundPos;
		private Vector2		_lowerLeftBoundPos;
		private Vector2		_currentTargetPos;

		#region Overrides

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			// The bounds must exist before OnDrag runs, because OnDrag clamps against them.
			CalculateNavigatorBounds();
			OnDrag((Vector2)args[0]);
			// Resets the target to the view's current spot, so the view stays put until the next
			// Moved event.
			_currentTargetPos = View.CachedTransform.position;

			Controller.View.Joystick.Moved 		+=	OnDrag;
			Controller.View.Joystick.PressedUp	+=	OnDragEnd;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			Controller.View.Joystick.Moved 		-= 	OnDrag;
			Controller.View.Joystick.PressedUp	-=	OnDragEnd;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			View.gameObject.MoveUpdate(_currentTargetPos, kMoveUpdateTime);
		}

		#endregion
		#region DragLogic

		private void OnDrag (Vector2 position)
		{
			_currentTargetPos.x = Mathf.Clamp(position.x,
				_lowerLeftBoundPos.x,
				_upperRightBoundPos.x);

			_currentTargetPos.y = Mathf.Clamp(position.y,
				_lowerLeftBoundPos.y,
				_upperRightBoundPos.y);
		}

		/// <summary>
		/// The bounds are the centres of the corner cells, pulled inward by half a cell spacing.
		/// With spacing 156, an 8-wide field and no vertical shift, column 7 sits at x 546, so the
		/// right bound is 468; column 0 sits at -546, so the left bound is -468.
		/// </summary>
		private void CalculateNavigatorBounds ()
		{
			var navigatorOffset = new Vector2(
				FieldController.Instance.DistanceBetweenPuzzleELements / 2f,
				FieldController.Instance.DistanceBetweenPuzzleELements / 2f);

			_upperRightBoundPos = FieldController.Instance.GetPosForElement(
				new PositionInField(FieldController.Instance.Width - 1, FieldController.Instance.Height - 1));

			_lowerLeftBoundPos = FieldController.Instance.GetPosForElement (new PositionInField (0, 0));

			_upperRightBoundPos	-=	navigatorOffset;
			_lowerLeftBoundPos	+=	navigatorOffset;
		}

		#endregion

		private void OnDragEnd()
		{
			// Stopping the drag tween first keeps it from fighting the snap move.
			iTween.Stop(View.gameObject);
			MoveNavigatorToTheCommingPuzzles();
			PlaySelectedElementsAnim();
			SoundManager.Instance.PlayEffect(SoundEffect.CrouserReleased);
			
			Controller.CrouserPositionChanged.SafeInvoke(Model.PositionOfUpperLeftAncor);

			Controller.StateMachine.ApplyState<CrouseNavigatorReadyState>();
		}

		private void MoveNavigatorToTheCommingPuzzles ()
		{
			Vector2 upperLeftPartPos = Controller.View.ImgUpperLeftPart.transform.position;
			PositionInField finalPos = FieldController.Instance.LstPuzzlesElements[0].Position;
			float distance = 1000f;

			for (int i = 0; i < FieldController.Instance.Width; i++)
			{
				// Rows start at 1 so that the anchor's lower offsets (0,-1) and (1,-1) stay on the
				// field.
				for (int j = 1; j < FieldController.Instance.Height; j++)
				{
					Vector2 currentPos = FieldController.Instance.GetPosForElement (new PositionInField (i, j));
					float currDistance = Vector2.Distance (currentPos, upperLeftPartPos);

					if (currDistance < distance)
					{
						finalPos = new PositionInField (i, j);
						distance = currDistance;
					}
				}
			}

			Controller.Model.PositionOfUpperLeftAncor = finalPos;
			Controller.Model.SetChanged();
			View.gameObject.MoveTo (Controller.GetTargetPos(), kFinalMoveAnimTime);
		}

		private void PlaySelectedElementsAnim()
		{
			var targetElements = Controller.Strategy.GetTargetElements();

			targetElements.ForEach((CrousePuzzleElementController element) => {
				if(element != null && element.CanMoveElement)
					element.PlaySelectItemAnim ();
			});
		}
	}
}
