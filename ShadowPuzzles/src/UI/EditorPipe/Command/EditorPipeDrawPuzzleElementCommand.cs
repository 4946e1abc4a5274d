/*
 * Paint mode of the pipe editor. Pressing or dragging over a tile sets it to the chosen drawing
 * type, and clicking a palette element chooses that type. Each paint clears the solution, resets
 * the start layout to the final one, and updates the tile's info and view. It then rechecks the
 * win state against the final empty position.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using UnityEngine;
using ShadowPuzzles.UI.EditorPipe.States;

namespace ShadowPuzzles.UI.EditorPipe.Command
{
    sealed class EditorPipeDrawPuzzleElementCommand : EditorPipeState
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            View.InputAdapter.Moved += OnMoved;
            View.InputAdapter.PressedDown += OnMoved;

            foreach (PipePuzzleElementController item in View.LstDrawingElements)
            {
                item.Clicked += OnDrawElemnetCilcked;
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources ();
            View.InputAdapter.Moved -= OnMoved;
            View.InputAdapter.PressedDown -= OnMoved;

            foreach (PipePuzzleElementController item in View.LstDrawingElements)
            {
                item.Clicked -= OnDrawElemnetCilcked;
            }
        }

        private void OnMoved(Vector2 clickPos)
        {
            PipePuzzleElementController selectedPuzzle = GetElementByPos (clickPos);
            // Skips tiles that already have the drawing type, so dragging over them repeats no
            // work.
            if (selectedPuzzle != null && selectedPuzzle.Type != Model.DrawingType)
            {
                Model.Level.IsLevelHaveSolution = false;
                ResetStartPosToFinal();
                // A tile object's index in the field list is also its index in the level's tile
                // list.
                int index = MonoSingleton<FieldController>.Instance.LstPuzzlesElements.IndexOf(selectedPuzzle);
                Model.Level.LstPuzzleElements[index].Type = Model.DrawingType;
                selectedPuzzle.Model = Model.Level.LstPuzzleElements[index];
                SummaryUtil.CheckPlayerWin(Model.Level.EmptyElementFinalPos, true);
                Model.SetChanged();
            }
        }

        private PipePuzzleElementController GetElementByPos(Vector2 pos)
        {
            // A point is on a tile when it is closer than half the tile spacing to the tile's
            // centre; with a spacing of 100 that means under 50, so the first match found is the
            // only one.
            float tolerance = MonoSingleton<FieldController>.Instance.DistanceBetweenPuzzleELements / 2;

            foreach (PipePuzzleElementController item in MonoSingleton<FieldController>.Instance.LstPuzzlesElements)
            {
                if (Vector2.Distance(pos, item.View.CachedTransform.position) < tolerance)
                {                    
                    return item;
                }
            }
            return null;
        }        

        private void OnDrawElemnetCilcked (PuzzleElementController puzzle)
        {
            Model.DrawingType = puzzle.Type;
            Model.SetChanged ();
        }
    }
}
