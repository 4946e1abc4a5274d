/*
 * Handles a drag of the empty-slot marker on the finish layout. On start it works out the field
 * bounds, places the marker at the first drag point and subscribes to the marker's move and
 * release events. Each move keeps the marker within the field. On release it snaps the marker to
 * the nearest cell and records that cell as the finish empty slot. It then re-checks the finish
 * state and returns to the ready state. The handlers are removed when the state releases its
 * resources.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.Core;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorPipe.States
{
    internal sealed class EditorPipeMovedEmptyElementState : EditorPipeState
    {
        //=====================================================================================================
        // Fields
        //=====================================================================================================

        private Vector2 _upperRightBoundPos;
        /// <summary>
        /// Bounds are the world centres of cells (0,0) and (Width-1,Height-1), so the marker can't
        /// leave the grid's outer cell centres.
        /// </summary>
        private Vector2 _lowerLeftBoundPos;

        //=====================================================================================================
        // Overrides
        //=====================================================================================================

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            CalculateNavigatorBounds();
            // args[0] must be a Vector2, the drag point that opened this state; any other type
            // makes the cast throw.
            OnDrag((Vector2)args[0]);

            // The handlers are added here and removed in OnReleaseResources, so a finished state
            // stops getting drag events.
            Controller.View.EmptyElement.Moved += OnDrag;
            Controller.View.EmptyElement.PressedUp += OnDragEnd;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.EmptyElement.Moved -= OnDrag;
            View.EmptyElement.PressedUp -= OnDragEnd;
        }

        //=====================================================================================================
        // Private
        //=====================================================================================================

        private void OnDrag(Vector2 position)
        {
            position.x = Mathf.Clamp(position.x, _lowerLeftBoundPos.x, _upperRightBoundPos.x);
            position.y = Mathf.Clamp(position.y, _lowerLeftBoundPos.y, _upperRightBoundPos.y);
            
            View.EmptyElement.CachedTransform.position = position;
        }
        private void CalculateNavigatorBounds()
        {
            _upperRightBoundPos = FieldController.Instance.GetPosForElement(
                new PositionInField(FieldController.Instance.Width - 1, FieldController.Instance.Height - 1));

            _lowerLeftBoundPos = FieldController.Instance.GetPosForElement(
                new PositionInField(0, 0));
        }

        private void OnDragEnd()
        {
            MoveNavigatorToTheCommingPuzzles();
            

            // Re-evaluates the finish layout with the newly chosen empty slot.
            SummaryUtil.CheckPlayerWin(Model.Level.EmptyElementFinalPos);

            Controller.StateMachine.ApplyState<EditorPipeReadyState>();
        }

        private void MoveNavigatorToTheCommingPuzzles()
        {
            Vector2 currentNavigatorPos = View.EmptyElement.CachedTransform.position;
            PositionInField destinatePos = new PositionInField(0, 0);
            // The search checks every cell and keeps the first one that is strictly nearer. On a
            // tie, the cell met first in column-by-column order wins. If every cell is 1000 units
            // or more away, (0,0) is kept.
            var minDistance = 1000f;

            for (int i = 0; i < FieldController.Instance.Width; i++)
            {
                for (int j = 0; j < FieldController.Instance.Height; j++)
                {
                    Vector2 puzzlePos = FieldController.Instance.GetPosForElement(new PositionInField(i, j));
                    float distance = Vector2.Distance(puzzlePos, currentNavigatorPos);
                    if (distance < minDistance )
                    {
                        destinatePos = new PositionInField(i, j);
                        minDistance = distance;
                    }
                }
            }

            // Moving the empty slot makes any earlier mix invalid. Clearing IsLevelHaveSolution
            // disables Play and the start toggle until the level is mixed again.
            if (Model.Level.EmptyElementFinalPos != destinatePos)
            {
                Model.Level.EmptyElementFinalPos = destinatePos;
                Model.Level.IsLevelHaveSolution = false;
            }

            // SetChanged runs even with no change, so the view snaps the marker from its dragged
            // spot back onto a cell centre.
            Model.SetChanged();
        }
    }
}
