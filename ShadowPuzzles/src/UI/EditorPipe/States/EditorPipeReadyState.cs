/*
 * Acts as the editor's idle state, where the designer draws, edits settings and starts other
 * actions. OnStart hooks every button, input field and the empty-element drag event to a handler
 * and runs the drawing command. OnReleaseResources unhooks the same handlers. Most handlers either
 * check the level and move the state machine to the mix or drag states, load another scene, or
 * write straight into the level model and raise SetChanged. IsLevelHaveSolution links them:
 * clearing the field or changing the step count resets it, and Play refuses to start until a mix
 * sets it again.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Commands;
using ShadowPuzzles.UI.EditorAddLevelTroubles;
using ShadowPuzzles.UI.EditorPipe.Command;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.Menu;
using SyroLio.Core;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorPipe.States
{
    internal sealed class EditorPipeReadyState : EditorPipeState
    {
        //======================================================================================================
        // Fields
        //======================================================================================================
        
        private Vector2 _lastMovedPos;

        //======================================================================================================
        // Overrides
        //======================================================================================================

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            // Every listener added here is removed one by one in OnReleaseResources. Adding one
            // without its matching removal would make the handler fire twice after the state is
            // entered again.
            View.BtnPlay.onClick.AddListener(OnPlayBtnClick);
            View.BtnMixPuzzles.onClick.AddListener(OnMixBtnClick);
            View.BtnClearField.onClick.AddListener(OnClearFieldClick);
            View.BtnToMenu.onClick.AddListener(OnToMenuClick);

            // The drag position is passed straight on as the start argument of the
            // moved-empty-element state.
            View.EmptyElement.Moved += OnDragEmptyElement;

            View.BtnTroubles.onClick.AddListener(OnBtnTroublesClick);

            View.InptNeedStepForResolve.onEndEdit.AddListener(OnEditStepForResolve);

            View.InptNeedStepForResolveManualy.onEndEdit.AddListener(OnEditStepForResolveManualy);

            View.BtnShowLevelFinish.onClick.AddListener(OnShowLevelFinishClick);
            View.BtnShowLevelInStart.onClick.AddListener(OnShowLevelInStartClick);

            // Setup for drawing
            Controller.StateMachine.Execute<EditorPipeDrawPuzzleElementCommand>();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // This list mirrors the one in OnStart and must be kept in step with it.
            View.BtnPlay.onClick.RemoveListener(OnPlayBtnClick);
            View.BtnMixPuzzles.onClick.RemoveListener(OnMixBtnClick);
            View.BtnClearField.onClick.RemoveListener(OnClearFieldClick);
            View.BtnToMenu.onClick.RemoveListener(OnToMenuClick);

            View.EmptyElement.Moved -= OnDragEmptyElement;

            View.BtnTroubles.onClick.RemoveListener(OnBtnTroublesClick);

            View.InptNeedStepForResolve.onEndEdit.RemoveListener(OnEditStepForResolve);

            View.InptNeedStepForResolveManualy.onEndEdit.RemoveListener(OnEditStepForResolveManualy);

            View.BtnShowLevelFinish.onClick.RemoveListener(OnShowLevelFinishClick);
            View.BtnShowLevelInStart.onClick.RemoveListener(OnShowLevelInStartClick);
        }

        //=====================================================================================================
        // Private
        //=====================================================================================================

        private void OnPlayBtnClick()
        {
            // The flag is only set by a successful mix. A cleared field or a new shuffle step
            // count resets it, so Play then shows a timed message instead of starting.
            if (Model.Level.IsLevelHaveSolution == false)
            {
                Controller.StateMachine.Execute<ShowTimeTextCommand>("Need rebiuld level", View.TxtEditorState);
                return;
            }

            // The app model is marked changed before the game scene loads.
            SaveLevel();
            Controller.LoadScene<GameSceneController>();
        }

        //======================================================

        private bool CalculateSource()
        {
            // Sets SourcePos to the first one-entry pipe not on the empty slot, and returns true
            // only when a second such pipe is found.
            bool isFindSource = false;
            // The order of the field list decides which pipe becomes the source. With one-entry
            // pipes A, B and C, SourcePos becomes A and the method returns true at B without
            // reaching C.
            foreach (PipePuzzleElementController puzzleElement in FieldController .Instance.LstPuzzlesElements)
            {
                if (puzzleElement.IsOneEnter && Model.Level.EmptyElementPos != puzzleElement.Position)
                {
                    if (isFindSource == false)
                    {
                        Model.Level.SourcePos = puzzleElement.Position;
                        isFindSource = true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnMixBtnClick()
        {
            // SourcePos is written even when this returns false. That happens when exactly one
            // one-entry pipe is found off the empty slot.
            if (CalculateSource())
            {
                Controller.StateMachine.ApplyState<EditorPipeMixElementsState>();
            }
            else
            {
                Controller.StateMachine.Execute<ShowTimeTextCommand>("Need at least two source in field", View.TxtEditorState);
            }
        }

        private void OnDragEmptyElement(Vector2 pos)
        {
            // Dragging the empty slot leaves this state, and its listeners are released until the
            // ready state is applied again.
            Controller.StateMachine.ApplyState<EditorPipeMovedEmptyElementState>(pos);
        }

        private void OnToMenuClick()
        {
            Controller.LoadScene<MenuSceneController>();
        }

        private void OnClearFieldClick()
        {
            for (int i = 0; i < FieldController.Instance.LstPuzzlesElements.Count; i++)
            {
                // Loops over the field's elements but writes the level list; both lists must be
                // the same length and in the same order.
                Model.Level.LstPuzzleElements[i].Type = 0;
                Model.Level.LstPuzzleElements[i].SetChanged();
                // Assigning the model again makes each field controller show the type-0 element.
                FieldController.Instance.LstPuzzlesElements[i].Model = Model.Level.LstPuzzleElements[i];
            }

            // With the solution dropped, Play is refused until the level is mixed again.
            Model.Level.IsLevelHaveSolution = false;
            Model.Level.LstSolutionSteps.Clear();

            // Start and final empty slot both go back to the default position.
            Model.Level.EmptyElementPos = default (PositionInField);
            Model.Level.EmptyElementFinalPos = default(PositionInField);
            Model.SetChanged();
        }

        private void OnBtnTroublesClick()
        {
            SaveLevel();
            Controller.LoadScene<EditorLevelTroublesSceneController>();
        }

        private void SaveLevel()
        {
            // Only a change notification is raised on the whole app model; no level data is
            // written here.
            AppModel.Instance.SetChanged();
        }

        private void OnEditStepForResolve(string value)
        {
            int newValue;
            // Input that is not a number is ignored, and the level keeps its old value.
            if(int.TryParse(value, out newValue))
            {
                // Values are clamped to the configured range; only a real change drops the
                // existing solution.
                newValue = Mathf.Clamp(newValue, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);
                // A value above MaxStepsToResolve is stored as MaxStepsToResolve. If that equals
                // the current value, nothing changes and the existing solution stays.
                if (newValue != Controller.Model.Level.StepsToResolve)
                {
                    Controller.Model.Level.IsLevelHaveSolution = false;

                    Controller.Model.Level.StepsToResolve = newValue;
                    Controller.Model.SetChanged();
                }
            }
        }
        private void OnEditStepForResolveManualy(string value)
        {
            int newValue;
            if (int.TryParse(value, out newValue))
            {
                // This uses the same clamp range as the shuffle step count.
                newValue = Mathf.Clamp(newValue, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);

                // This value does not drop the solution, because it does not change the shuffle.
                Controller.Model.Level.ManuallyStepsToResolve = newValue;
                Controller.Model.SetChanged();
            }
        }

        /// <summary>
        /// Both show buttons only switch the displayed layout through the base state's helpers.
        /// They leave IsLevelHaveSolution as it is.
        /// </summary>
        private void OnShowLevelFinishClick()
        {
            ShowPuzzleInEnd();
        }
        private void OnShowLevelInStartClick()
        {
            ShowPuzzleInStart();
        }

    }
}
