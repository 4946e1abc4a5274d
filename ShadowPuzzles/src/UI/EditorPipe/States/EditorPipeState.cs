/*
 * Base class for the pipe editor states. It exposes the controller's view and model and a summary
 * util created on first use. It also has helpers that move field elements to the start or finish
 * layout. These helpers rely on FieldController's element list lining up by index with
 * Level.LstPuzzleElements and Level.LstPuzzleWinnerPos.
 */
using System.Collections.Generic;
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;

namespace ShadowPuzzles.UI.EditorPipe.States
{
    public class EditorPipeState : StateWithComponentCommand<EditorPipeSceneController>
    {
        private PipePuzzlesSummaryUtil _summaryUtil;

        internal EditorPipeView View => Controller.View;

        protected EditorPipeModel Model => Controller.Model;

        protected PipePuzzlesSummaryUtil  SummaryUtil
        {
            get
            {
                // Created once, bound to the level held by Model at first access; later accesses
                // reuse it.
                if (_summaryUtil == null)
                    _summaryUtil = new PipePuzzlesSummaryUtil(Model.Level);

                return _summaryUtil;
            }
        }

        //=================================================================
        // Additional functions
        //=================================================================
        protected void ShowPuzzleInStart()
        {
            int i = 0;
            foreach (PuzzleElementController puzzleElement in FieldController.Instance.LstPuzzlesElements)
            {
                // Moves only the on-screen transforms; the level's element positions are not
                // changed here.
                puzzleElement.View.CachedTransform.position = FieldController.Instance.GetPosForElement(Model.Level.LstPuzzleElements[i].Position);
                i++;
            }

            Model.ShowLevelInStart = true;
            Model.SetChanged();

            // Checks for a win with the start empty slot.
            SummaryUtil.CheckPlayerWin(Model.Level.EmptyElementPos);
        }
        protected void ShowPuzzleInEnd()
        {
            int i = 0;
            foreach (PuzzleElementController puzzleElement in FieldController.Instance.LstPuzzlesElements)
            {
                puzzleElement.View.CachedTransform.position = FieldController.Instance.GetPosForElement(Model.Level.LstPuzzleWinnerPos[i]);
                i++;
            }

            Model.ShowLevelInStart = false;
            Model.SetChanged();

            // The finish check needs winner positions in the level data. The current positions are
            // saved, the winner positions are applied for CheckPlayerWin, and then the saved
            // positions are put back, leaving the level's start data unchanged.
            List<PositionInField> lstOfCurrentPos = new List<PositionInField>();
            FieldController.Instance.LstPuzzlesElements.ForEach(element => lstOfCurrentPos.Add(element.Model.Position));

            SetPuzzlesPos(Model.Level.LstPuzzleWinnerPos);
            SummaryUtil.CheckPlayerWin(Model.Level.EmptyElementFinalPos);
            SetPuzzlesPos(lstOfCurrentPos);
            
        }

        /// <summary>
        /// Unlike ShowPuzzleInEnd, this overwrites the start data for good: the element positions
        /// and the empty slot become the finish ones.
        /// </summary>
        protected void ResetStartPosToFinal()
        {
            SetPuzzlesPos(Model.Level.LstPuzzleWinnerPos);
            Model.Level.EmptyElementPos = Model.Level.EmptyElementFinalPos;
        }

        /// <summary>
        /// positions must have at least as many entries as LstPuzzleElements, or the indexing
        /// throws.
        /// </summary>
        private void SetPuzzlesPos(List<PositionInField> positions)
        {
            for (var i = 0; i < Model.Level.LstPuzzleElements.Count; i++)
            {
                Model.Level.LstPuzzleElements[i].Position = positions[i];
            }
        }
    }
}
