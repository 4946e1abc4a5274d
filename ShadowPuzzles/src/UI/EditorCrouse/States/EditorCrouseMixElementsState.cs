/*
 * Scrambles the solved editor level into a start layout by repeated attempts spread over scheduled
 * updates. On entry it checks the trouble list, saves the current movable positions as the solved
 * layout, builds the helpers and runs a first attempt. Each failed attempt restores the layout and
 * schedules another, up to a fixed limit. Success marks the level as solvable, makes it the app's
 * current level and rebuilds the field; running out of attempts returns to the ready state with a
 * message. Entering with existing steps instead resets and rebuilds with the mix flag, which
 * re-enters this state with no steps.
 */
using System;
using System.Linq;
using SyroLio.Core;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    using UI.LevelSolutionUtils;
    using UI.LevelSolutionUtils.CrouserUtils;

    sealed class EditorCrouseMixElementsState : EditorCrouseState
    {
        /// <summary>
        /// Upper bound on FindSolution attempts per mixing run. The counter is a field, so it
        /// carries across scheduled updates.
        /// </summary>
        private const int kMaxAlgoritmIteration = 30;

        private int _stepCount;
        private int _currentAlgoritmIteration = 0;

        /// <summary>
        /// These helpers act together on every step: MakeNextStep steps them all, ResetUtilProgress
        /// resets them all and IsAllTroubleCorrectRealized polls them all.
        /// </summary>
        private LevelFieldPositionsForCrouseUtil _fieldUtil;
        private LevelFreezingUtil _freezingUtil;
        private LevelSwapElementsUtil _swapUtil;
        private LevelCrouserRotatePowerUtil _crouseRotatingPowerUtil;
        private LevelCrouserRotateSideUtil _crouserRotatingSideUtil;
        private LevelCrouserTypeUtil _crouseChangeTypeUtil;

        public EditorCrouseMixElementsState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // When solution steps already exist, pressing mix means starting again: pieces go back
            // to the solved layout, the field is rebuilt with the designer's colours, and mixing
            // runs again with the true flag.
            if (Model.LstSolutionSteps.Count == 0)
            {
                // Each failed check writes its own message to the editor text before the state
                // falls back to ready.
                if (IsTroubleCorrectSettings() && !IsOutsideTroublesClose())
                {
                    // This must run before any mixing, because it fixes the layout that each
                    // failed attempt is rolled back to.
                    SaveCurrentStartingPositionsInField();
                    CreateAditionalUtils();
                    View.TxtEditorState.text = "Finding solutions...";
                    TryToResolveLevel();
                }
                else
                {
                    Controller.StateMachine.ApplyState<EditorCrouseReadyState>();
                }
            }
            else
            {
                ReturnStartingElementPos();
                Model.LstSolutionSteps.Clear();
                Model.IsLevelHaveSolution = false;
                Controller.StateMachine.ApplyState<EditorCrouseBuildFieldState>(true);
            }
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            TryToResolveLevel();
        }

        /// <summary>
        /// Runs one attempt per call. On failure it asks for a later scheduled update, whose
        /// handler calls back here, so attempts are spread out instead of run in one loop; the
        /// counter check stops the run after kMaxAlgoritmIteration calls.
        /// </summary>
        private void TryToResolveLevel()
        {
            if (_currentAlgoritmIteration < kMaxAlgoritmIteration)
            {
                if (FindSolution())
                {
                    MonoLog.Log(MonoLogChannel.EditorResolving, String.Format("Find solution from {0} attempt", _currentAlgoritmIteration));
                    Model.IsLevelHaveSolution = true;
                    Model.SetChanged();
                    View.TxtEditorState.text = string.Empty;
                    AppModel.Instance.CurrentLevel = Model;
                    // With no args, the build state goes straight on to the ready state, showing
                    // the mixed layout.
                    Controller.StateMachine.ApplyState<EditorCrouseBuildFieldState>();
                }
                else
                {
                    ScheduleUpdate(0.1f, false);
                }
            }
            else
            {
                // Partial steps are cleared so the ready state sees no solution.
                Model.LstSolutionSteps.Clear();
                MonoLog.Log(MonoLogChannel.EditorResolving, String.Format("Could not find resolving for level"));
                View.TxtEditorState.text = "Could not resolve level! Try again. Recomend to check troubles list ";
                Controller.StateMachine.ApplyState<EditorCrouseReadyState>();
            }
        }

        /// <summary>
        /// One attempt: resets the navigator to the level's crouser type and takes an initial step.
        /// It then asks the field helper to mix StepsToResolve times, stepping all helpers after
        /// each successful mix. A failed mix, an unrealised trouble, or a piece left outside the
        /// field range rolls back positions and helper progress and returns false.
        /// </summary>
        private bool FindSolution()
        {
            _currentAlgoritmIteration ++;
            // Resetting the navigator here makes every attempt start from the same navigator
            // settings.
            Controller.CrouseNavigator.Strategy.SetDefaultParametrs();
            Controller.CrouseNavigator.Model.CrouserType = Model.Crouser;
            Controller.CrouseNavigator.Model.SetChanged();
            Model.LstSolutionSteps.Clear();
            MakeNextStep();
            _stepCount = Model.StepsToResolve;
            for (int i = 0; i < Model.StepsToResolve; i++)
            {
                if (_fieldUtil.Mix())
                {
                    MakeNextStep();
                    // When an obstacle cannot be placed, the positions are restored and the
                    // helpers reset, as on the other failure paths.
                    if (!IsAllTroubleCorrectRealized())
                    {
                        ReturnStartingElementPos();
                        ResetUtilProgress();
                        return false;
                    }
                }
                else
                {
                    ReturnStartingElementPos();
                    ResetUtilProgress();
                    return false;
                }
            }
            if (!_fieldUtil.IsAllPuzzlesInFieldDiapazone())
            {
                ReturnStartingElementPos();
                ResetUtilProgress();
                return false;
            }
            // Only a complete run reaches this line, so the list cleared at the top of the attempt
            // is reversed once, here.
            Model.LstSolutionSteps.Reverse();
            return true;
        }

        private void CreateAditionalUtils()
        {
            _fieldUtil = new LevelFieldPositionsForCrouseUtil(Controller);
            // The delegate returns true only when the freezing helper does not report the
            // candidate puzzles as frozen.
            _fieldUtil.AditionalCheckForCrousePos = AditionalCheckForTargetPuzzlesInFreezeElements;
            _freezingUtil = new LevelFreezingUtil(Model);
            _swapUtil = new LevelSwapElementsUtil(Model);
            _crouseRotatingPowerUtil = new LevelCrouserRotatePowerUtil(Controller);
            _crouseChangeTypeUtil = new LevelCrouserTypeUtil(Controller);
            _crouserRotatingSideUtil = new LevelCrouserRotateSideUtil(Controller);
            // Starts every helper from zero progress before the first attempt.
            ResetUtilProgress();
        }

        private void MakeNextStep()
        {
            _stepCount --;
            _freezingUtil.NextStep();
            _swapUtil.NextStep();
            _crouseRotatingPowerUtil.NextStep();
            _crouseChangeTypeUtil.NextStep();
            _crouserRotatingSideUtil.NextStep();
            _fieldUtil.NextStep();
        }

        private void ResetUtilProgress()
        {
            _fieldUtil.ResetProgress();
            _freezingUtil.ResetProgress();
            _swapUtil.ResetProgress();
            _crouseRotatingPowerUtil.ResetProgress();
            _crouseChangeTypeUtil.ResetProgress();
            _crouserRotatingSideUtil.ResetProgress();
        }

        private bool IsAllTroubleCorrectRealized()
        {
            return !_fieldUtil.CouldNotRealizeTrouble && !_freezingUtil.CouldNotRealizeTrouble && !_swapUtil.CouldNotRealizeTrouble && !_crouseRotatingPowerUtil.CouldNotRealizeTrouble && !_crouseChangeTypeUtil.CouldNotRealizeTrouble && !_crouserRotatingSideUtil.CouldNotRealizeTrouble;
        }

        /// <summary>
        /// Stores positions of movable pieces only, in field-list order, matching the indexing used
        /// by ReturnStartingElementPos.
        /// </summary>
        private void SaveCurrentStartingPositionsInField()
        {
            Model.LstPuzzleWinnerPos.Clear();
            foreach (var item in FieldController.Instance.LstPuzzlesElements)
            {
                if (item.CanMoveElement)
                {
                    Model.LstPuzzleWinnerPos.Add(item.Position);
                }
            }
        }

        private bool AditionalCheckForTargetPuzzlesInFreezeElements(System.Collections.Generic.List<PuzzleElementController> puzzles)
        {
            return !_freezingUtil.IsElementsFreezed(puzzles);
        }

        /// <summary>
        /// Rejects the settings when any two change-crouser-type troubles overlap in steps. Each
        /// pair is checked in both orders, and an item is never compared with itself.
        /// </summary>
        private bool IsTroubleCorrectSettings()
        {
            var allCursorTroubles = Model.LstTroubles.FindAll((item)=>{ return item.Type == TroubleType.Change_Crouser_Type;});
            foreach (TroubleChangeCrouserTypeInfo item in allCursorTroubles)
            {
                foreach (TroubleChangeCrouserTypeInfo currItem in allCursorTroubles)
                {
                    if (item != currItem && IsSameTroubleDiapazon(item,currItem))
                    {
                        View.TxtEditorState.text = "The are two change cursor troubles in same diapazon, need change trouble list";
                        return false;
                    }
                }

            }
            return true;
        }

        private bool IsSameTroubleDiapazon(TroubleChangeCrouserTypeInfo first, TroubleChangeCrouserTypeInfo second)
        {
            // Ranges run inclusively from StepForAction to StepForAction+DurationInStep. For
            // example, step 3 with duration 2 covers 3 to 5, so another trouble starting at 5
            // overlaps and one starting at 6 does not.
            return ( first.StepForAction >= second.StepForAction && first.StepForAction <= second.StepForAction + second.DurationInStep || 
            second.StepForAction >= first.StepForAction && second.StepForAction <= first.StepForAction + first.DurationInStep );
        }

        /// <summary>
        /// Returns true, which rejects the settings, when a move-outside-field trouble has another
        /// entry in the trouble list exactly one step away, such as steps 4 and 5; equal steps do
        /// not count.
        /// </summary>
        private bool IsOutsideTroublesClose()
        {
            foreach (var firstOutSideTrouble in Model.LstTroubles)
            {
                if (firstOutSideTrouble.Type == TroubleType.Move_Element_Outside_Field)
                {

                    foreach (var item in Model.LstTroubles)
                    {
                        if (firstOutSideTrouble.Type == TroubleType.Move_Element_Outside_Field && firstOutSideTrouble != item && 
                        Mathf.Abs(firstOutSideTrouble.StepForAction - item.StepForAction) == 1)
                        {
                            View.TxtEditorState.text = "The are two outside troubles in neigbor steps. Change trouble list ";
                            return true;
                        }
                    }
                }
            }
            return false;
        }

    }
}
