/*
 * Drags the empty-tile marker while the pointer is held and snaps it to a board cell on release.
 * The drag bounds are the centres of the corner cells, and each move is clamped into that box. On
 * release the nearest cell is found. A different cell rebuilds the level layout around the moved
 * empty tile; the same cell returns to the ready state.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Mozaik;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Elements;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	public class EditorMozaikMovedEmptyElementState : EditorMozaikState
	{
		private Vector2 _upperRightBoundPos;
		private Vector2 _lowerLeftBoundPos;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            CalculateNavigatorBounds();
            // Applies the press position passed by the ready state at once, so the marker is
            // placed before the first Moved event.
            OnDrag((Vector2)args[0]);
            Controller.View.EmptyElement.Moved += OnDrag;
            Controller.View.EmptyElement.PressedUp += OnDragEnd;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			View.EmptyElement.Moved -= OnDrag;
			View.EmptyElement.PressedUp -= OnDragEnd;
		}

		private void OnDrag(Vector2 position)
		{
			position.x = Mathf.Clamp(position.x, _lowerLeftBoundPos.x, _upperRightBoundPos.x);
			position.y = Mathf.Clamp(position.y, _lowerLeftBoundPos.y, _upperRightBoundPos.y);

			View.EmptyElement.CachedTransform.position = position;
		}

		private void CalculateNavigatorBounds()
		{
			_upperRightBoundPos = MonoSingleton<MozaikFieldController>.Instance.
			GetPosForElement(new PositionInField(Model.FieldSize - 1, Model.FieldSize - 1));

			_lowerLeftBoundPos = MonoSingleton<MozaikFieldController>.Instance.GetPosForElement(new PositionInField(0, 0));
		}

		private void OnDragEnd ()
		{
				MoveNavigatorToTheCommingPuzzles();
		}

		private void MoveNavigatorToTheCommingPuzzles ()
		{
			var curNavPos = (Vector2)View.EmptyElement.CachedTransform.position;
			PositionInField pos = new PositionInField (0, 0);
			// Starting distance for the nearest-cell search; if every cell is farther than this,
			// (0,0) is kept.
			float minDistance = 1000;

			for (int x = 0; x < MonoSingleton<MozaikFieldController>.Instance.Size; ++x)
			{
				for (int y = 0; y < MonoSingleton<MozaikFieldController>.Instance.Size; ++y)
				{
					var elPos = (Vector2)MonoSingleton<MozaikFieldController>.Instance.GetPosForElement (new PositionInField (x, y));
					var dist = Vector2.Distance (elPos, curNavPos);
					if (dist < minDistance)
					{
						pos = new PositionInField (x, y);
						minDistance = dist;
					}
				}	
			}

			if (Model.EmptyElementPos != pos)
			{
				Model.EmptyElementPos = pos;
				// The final position follows the new empty cell, and the solution is cleared
				// because the layout is regenerated.
				Model.EmptyElementFinalPos = Model.EmptyElementPos;
				Model.IsLevelHaveSolution = false;
				Controller.StateMachine.ApplyState<EditorMozaikCreateLevelInfoState>();
			}
			else
			{
				Controller.StateMachine.ApplyState<EditorMozaikReadyState>();
			}

			Model.SetChanged();
		}		
	}
}
