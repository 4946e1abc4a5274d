/*
 * Builds a scrambled start layout by mixing the drawn finish layout, one attempt per call. An
 * attempt runs StepsToResolve mix moves. After each move it advances the four level utils together
 * and checks that each could carry out its trouble rules. A failed attempt restores the finish
 * positions and retries on a scheduled update 0.1 s later, up to 100 attempts. On success the
 * recorded steps are reversed, the level is marked solvable and the start layout is shown.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;
using SyroLio.Core;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorPipe.States
{
    internal sealed class EditorPipeMixElementsState : EditorPipeState
    {
        //===========================================================================================================
        // Const
        //===========================================================================================================

        private const int kMaxAlgoritmIteration = 100;

        //===========================================================================================================
        // Fields
        //===========================================================================================================

        private int _stepCount = 0;
        /// <summary>
        /// Incremented at the start of each FindSolution, so the status text shows the count before
        /// the current attempt: "Iteration 0" comes first.
        /// </summary>
        private int _currentAlgoritmIteration;

        private LevelFieldPositionsForPipeUtil _fieldUtil;
        private LevelFreezingUtil _freezingUtil;
        private LevelSwapElementsUtil _swapUtil;
        private LevelChangePipeEndUtil _changePipeEndUtil;
        
        //=========================================================================================================
        // Overrides
        //=========================================================================================================

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            // A stored solution means the level was mixed before, so positions go back to the
            // finish layout before a new mix.
            if (Model.Level.LstSolutionSteps .Count != 0)
            {
                ResetStartPosToFinal();
                ShowPuzzleInEnd();

                Model.Level.LstSolutionSteps.Clear();
            }

            CreateAditionalUtils();

            View.TxtEditorState.text = string.Empty;
            // Mixing starts only if the finish layout counts as a win with the empty slot at its
            // final position.
            if (SummaryUtil.CheckPlayerWin(Model.Level.EmptyElementFinalPos))
            {
                TryToResolveLevel();
            }
            else
            {
                View.TxtEditorState.text = "The level are not correct drawing!";
                Controller.StateMachine.ApplyState<EditorPipeReadyState>();
            }
        }

        //=================================================================

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            TryToResolveLevel();
        }

        //===========================================================================================================
        // Private
        //===========================================================================================================

        private void TryToResolveLevel()
        {
            View.TxtEditorState.text = $"Iteration {_currentAlgoritmIteration}";

            if (_currentAlgoritmIteration < kMaxAlgoritmIteration)
            {
                if (FindSolution())
                {
                    MonoLog.Log(MonoLogChannel.EditorResolving, $"Find solution from {_currentAlgoritmIteration} attempt");

                    Model.Level.IsLevelHaveSolution = true;
                    Model.SetChanged();

                    ShowPuzzleInStart();

                    View.TxtEditorState.text = string.Empty;

                    AppModel.Instance.CurrentLevel = Model.Level;

                    Controller.StateMachine.ApplyState<EditorPipeReadyState>();
                }
                else
                {
                    // Retries through OnScheduledUpdate after 0.1 s instead of looping, so each
                    // attempt runs in its own update.
                    ScheduleUpdate(0.1f, false);
                }
            }
            else
            {
                // After 100 failed attempts the level is left unsolved and the finish layout is
                // shown again.
                Model.Level.LstSolutionSteps.Clear();
                ShowPuzzleInEnd();

                MonoLog.Log(MonoLogChannel.EditorResolving,$"Could not find resolving for level");
                View.TxtEditorState.text = "Could not resolve level! Try again. Recomend to check troubles list ) ";
                Controller.StateMachine.ApplyState<EditorPipeReadyState>();
            }
        }

        private bool FindSolution()
        {
            _currentAlgoritmIteration++;
            Model.Level.LstSolutionSteps.Clear();

            // One NextStep runs before the loop, so StepsToResolve 5 gives up to six NextStep
            // calls per attempt.
            MakeNextStep();
            
            _stepCount = Model.Level.StepsToResolve;

            for (int i = 0; i < Model.Level.StepsToResolve; i++)
            {
                // A false result from Mix means no move was made, and the attempt is dropped.
                if (_fieldUtil.Mix() == true)
                {
                    MakeNextStep();

                    if (IsAllTroubleCorrectRealized() == false)
                    {
                        // On a broken constraint the next attempt starts again from the finish.
                        ResetStartPosToFinal();
                        ResetUtilProgress();

                        return false;
                    }
                }
                else
                {
                    ResetStartPosToFinal();
                    ResetUtilProgress();

                    return false;
                }
            }

            // Once all moves are done, the freezing util must accept the area around the new empty
            // slot, or the attempt fails.
            if (_freezingUtil.CheckElementsInRadiusFreeze(Model.Level.EmptyElementPos) == false)
            {
                ResetStartPosToFinal();
                ResetUtilProgress();

                return false;
            }

            // Reversed so the steps run in the opposite order to the one in which the mix recorded
            // them.
            Model.Level.LstSolutionSteps.Reverse();
            return true;
        }

        private void CreateAditionalUtils()
        {
            _fieldUtil = new LevelFieldPositionsForPipeUtil(Controller);
            // The field util only targets elements the freezing util has not frozen, and it asks
            // the summary util which elements carry water.
            _fieldUtil.AditionalCheckForTargetPuzzles = AditionalCheckForTargetPuzzlesInFreezeElements;
            _fieldUtil.IsThisWaterElement = SummaryUtil.IsThisWaterPipeElement;
            _fieldUtil.StartPosOfWaterElement = SummaryUtil.StartPipeElementWithWaterPos;

            _freezingUtil = new LevelFreezingUtil(Model.Level);
            // The freezing util skips the element at the current empty slot.
            _freezingUtil.AditionalCheckForTargetPuzzles = IsEmptyElementCheck;

            _swapUtil = new LevelSwapElementsUtil(Model.Level);
            // Swaps skip the element at the empty slot and any element of type 0.
            _swapUtil.AditionalCheckForTargetPuzzles = IsElementSwappingCheck;

            _changePipeEndUtil = new LevelChangePipeEndUtil(Controller);
            
            ResetUtilProgress();
        }

        /// <summary>
        /// All four utils advance together so their step progress stays in line.
        /// </summary>
        private void MakeNextStep()
        {
            _stepCount--;
            _fieldUtil.NextStep();
            _freezingUtil.NextStep();
            _swapUtil.NextStep();
            _changePipeEndUtil.NextStep();
        }

        private void ResetUtilProgress()
        {
            _fieldUtil.ResetProgress();
            _freezingUtil.ResetProgress();
            _swapUtil.ResetProgress();
            _changePipeEndUtil.ResetProgress();
        }

        /// <summary>
        /// An attempt counts only when none of the four utils reports an unfulfilled trouble.
        /// </summary>
        private bool IsAllTroubleCorrectRealized()
        {
            return _fieldUtil.CouldNotRealizeTrouble == false &&
                   _freezingUtil.CouldNotRealizeTrouble == false &&
                   _swapUtil.CouldNotRealizeTrouble == false &&
                   _changePipeEndUtil.CouldNotRealizeTrouble == false;
        }

        //===============================================================
        // Additional check
        //===============================================================
        private bool AditionalCheckForTargetPuzzlesInFreezeElements(int puzzleIndex)
        {
            return !_freezingUtil.IsElementFreezed(puzzleIndex);
        }

        private bool IsEmptyElementCheck(int index)
        {
            // The index is into FieldController's element list, which matches the level's element
            // order.
            return FieldController.Instance.LstPuzzlesElements[index].Position != Model.Level.EmptyElementPos;
        }

        private bool IsElementSwappingCheck(int index)
        {
            return IsEmptyElementCheck(index) &&
                   FieldController.Instance.LstPuzzlesElements[index].Type != 0;
        }
    }
}
