/*
 * Idle editor state that wires the editor's controls to the level model while it is active.
 * Entering syncs slider ranges and values with the model and subscribes every handler; leaving
 * removes the same handlers, so the state can be entered many times without doubling them. Size,
 * gate-orientation and navigator changes regenerate the layout through the create-level-info
 * state, and palette clicks recolour a line. The mix button starts mixing, while the play and
 * scene buttons leave the editor. Edits that change the solved layout or the step count clear the
 * solvable flag, which play checks.
 */
using System;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Commands;
using ShadowPuzzles.UI.EditorAddLevelTroubles;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.UI.Menu;
using SyroLio.UI;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    class EditorCrouseReadyState : EditorCrouseState
    {
        public EditorCrouseReadyState()
        {

        }

        /// <summary>
        /// Vertical gates take a column on each side of the level, so the level may be two narrower
        /// than the field, so 8 gives 6. Horizontal gates instead take a row above and below, which
        /// reduces MaxFieldHeight.
        /// </summary>
        private int MaxFieldWidth
        {
            get
            {
                return FieldController.Instance.Width - (Model.IsVerticalGatesType ? 2 : 0);
            }
        }

        private int MaxFieldHeight
        {
            get
            {
                return FieldController.Instance.Height - (Model.IsVerticalGatesType ? 0 : 2);
            }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Ranges are set before values so no value is clamped by an old range. All values are
            // set before listeners are added, so this sync does not fire the change handlers and
            // regenerate the level.
            View.SldrFieldHeight.minValue = AppConfig.Game.MinPuzzleHeight;
            View.SldrFieldWidth.minValue = AppConfig.Game.MinPuzzleWidth;
            View.SldrFieldHeight.maxValue = MaxFieldHeight;
            View.SldrFieldWidth.maxValue = MaxFieldWidth;
            View.SldrFieldHeight.value = Model.Height;
            View.SldrFieldWidth.value = Model.Width;
            View.BtnPlay.onClick.AddListener(OnPlayBtnClick);
            View.BtnMixPuzzles.onClick.AddListener(OnMixBtnClick);
            View.SldrFieldHeight.onValueChanged.AddListener(OnFieldHeightChanged);
            View.SldrFieldWidth.onValueChanged.AddListener(OnFieldWidthChanged);
            View.BtnChangeNavigatorType.onClick.AddListener(OnNavigatorClick);
            View.TglIsVerticalGate.onValueChanged.AddListener(OnGateTypeChanged);
            View.BtnToMenu.onClick.AddListener(OnToMenuClick);
            View.BtnTroubles.onClick.AddListener(OnBtnTroubleClick);
            View.InptNeedStepForResolve.onEndEdit.AddListener(OnEditStepForResolve);
            View.InptNeedStepForResolveManualy.onEndEdit.AddListener(OnEditStepForResolveManualy);
            // Every build recreates the palette swatches, so they are subscribed anew on each
            // entry and unsubscribed on release.
            View.LstColorPalette.ForEach(drawItem => drawItem.Clicked += OnDrawElementClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            View.BtnPlay.onClick.RemoveListener(OnPlayBtnClick);
            View.BtnMixPuzzles.onClick.RemoveListener(OnMixBtnClick);
            View.SldrFieldHeight.onValueChanged.RemoveListener(OnFieldHeightChanged);
            View.SldrFieldWidth.onValueChanged.RemoveListener(OnFieldWidthChanged);
            View.BtnChangeNavigatorType.onClick.RemoveListener(OnNavigatorClick);
            View.TglIsVerticalGate.onValueChanged.RemoveListener(OnGateTypeChanged);
            View.BtnToMenu.onClick.RemoveListener(OnToMenuClick);
            View.InptNeedStepForResolve.onEndEdit.RemoveListener(OnEditStepForResolve);
            View.BtnTroubles.onClick.RemoveListener(OnBtnTroubleClick);
            View.InptNeedStepForResolveManualy.onEndEdit.RemoveListener(OnEditStepForResolveManualy);
            View.LstColorPalette.ForEach(drawItem => drawItem.Clicked -= OnDrawElementClicked);
        }

        private void OnPlayBtnClick()
        {

            // Play needs a successful mix; any edit that clears IsLevelHaveSolution blocks it
            // until mixing is run again.
            if (!Model.IsLevelHaveSolution)
            {
                Controller.StateMachine.Execute<ShowTimeTextCommand>("Need rebuild level", View.TxtEditorState);
            }
            else
            {
                AppModel.Instance.SetChanged();
                Controller.LoadScene<GameSceneController>();
            }
        }


        private void OnMixBtnClick()
        {
            Controller.StateMachine.ApplyState<EditorCrouseMixElementsState>();
        }

        private void OnFieldHeightChanged(float value)
        {
            // Slider values arrive as floats; truncating and comparing skips the rebuild when the
            // integer size is unchanged.
            if ((int)value != Model.Height)
            {
                Model.Height = (int)value;
                Model.SetChanged();
                RebiuildLevelInfo();
            }
        }

        private void OnFieldWidthChanged(float value)
        {
            if ((int)value != Model.Width)
            {
                Model.Width = (int)value;
                Model.SetChanged();
                RebiuildLevelInfo();
            }
        }

        private void OnNavigatorClick()
        {
            var popUp = UIManager.OpenPopUp<GameChangeCrouserTypePopUpController>(Model.Crouser);
            popUp.Closed += closedPopUp =>
            {
                // The cast yields null when the popup returns no CrouserType, and then nothing
                // changes.
                var crouserTypeItem = closedPopUp.Result as CrouserType?;

                if (crouserTypeItem != null)
                {
                    if (crouserTypeItem != Model.Crouser)
                    {
                        Controller.CrouseNavigator.Model.CrouserType = (CrouserType)crouserTypeItem;
                        Controller.CrouseNavigator.Model.SetChanged();
                        Model.Crouser = (CrouserType)crouserTypeItem;
                        Model.SetChanged();
                        // A level not yet mixed has no steps to invalidate, so only the type
                        // changes; a mixed level is regenerated, which clears its steps and
                        // solution flag.
                        if (Model.LstSolutionSteps.Count != 0)
                        {
                            RebiuildLevelInfo();
                        }
                    }
                }
            };
        }

        private void OnGateTypeChanged(bool isVerticalGage)
        {
            if (isVerticalGage != Model.IsVerticalGatesType)
            {
                Model.IsVerticalGatesType = isVerticalGage;
                // The limits read the flag just set, so switching to horizontal gates on an 8-high
                // field cuts a height of 8 down to 6 before regenerating.
                Model.Height = Mathf.Min(Model.Height, MaxFieldHeight);
                Model.Width = Mathf.Min(Model.Width, MaxFieldWidth);
                Model.SetChanged();
                RebiuildLevelInfo();
            }
        }

        private void OnEditStepForResolve(string value)
        {
            int newValue;
            // Unparsable text is ignored. A parsed number is clamped to the configured range, and
            // only a real change drops the solution flag.
            if (int.TryParse(value, out newValue))
            {
                newValue = Mathf.Clamp(newValue, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);
                if (newValue != Controller.Model.StepsToResolve)
                {
                    Controller.Model.IsLevelHaveSolution = false;
                    Controller.Model.StepsToResolve = newValue;
                    Controller.Model.SetChanged();
                }
            }
        }

        private void OnEditStepForResolveManualy(string value)
        {
            int newValue;
            if (int.TryParse(value, out newValue))
            {
                newValue = Mathf.Clamp(newValue, AppConfig.Game.MinStepsToResolve, AppConfig.Game.MaxStepsToResolve);
                // Unlike the step count above, this value does not invalidate the existing
                // solution.
                Controller.Model.ManuallyStepsToResolve = newValue;
                Controller.Model.SetChanged();

            }
        }

        private void OnToMenuClick()
        {
            Controller.LoadScene<MenuSceneController>();
        }


        private void RebiuildLevelInfo()
        {
            Controller.StateMachine.ApplyState<EditorCrouseCreateLevelInfoState>();
        }

        private void OnBtnTroubleClick()
        {
            AppModel.Instance.SetChanged();
            Controller.LoadScene<EditorLevelTroublesSceneController>();
        }

        /// <summary>
        /// Advances the clicked line's type by one, wrapping to 0 after the last PuzzleElementType
        /// name, so with five names type 4 becomes 0. The swatch index selects gates index*2 and
        /// index*2+1 and the matching row or column of elements.
        /// </summary>
        private void OnDrawElementClicked(PuzzleElementController element)
        {
            var index = View.LstColorPalette.IndexOf(element);
            var type = Model.LstPuzzleGates[index * 2].Type;
            var isMaxTypeValue = type + 1 == Enum.GetNames(typeof(PuzzleElementType)).Length;
            var newType = isMaxTypeValue ? 0 : type + 1;
            for (int i = 0; i < Model.LstPuzzleElements.Count; i++)
            {
                // Relies on the column-major element order: with vertical gates, row index matches
                // i % Height; otherwise column index covers i from Height*index to
                // Height*(index+1)-1.
                var needChangeType = Model.IsVerticalGatesType ? i % Model.Height == index : i >= Model.Height * index && i < Model.Height * (index + 1);
                if (needChangeType)
                {
                    Model.LstPuzzleElements[i].Type = newType;
                }
            }
            Model.LstPuzzleGates[index * 2].Type = newType;
            Model.LstPuzzleGates[index * 2 + 1].Type = newType;
            Model.IsLevelHaveSolution = false;
            Model.LstSolutionSteps.Clear();
            // With no saved winner positions, or once movable pieces are put back on them, the
            // field is simply rebuilt; if restoring fails, the layout is generated again.
            if (Model.LstPuzzleWinnerPos.Count == 0 || ReturnStartingElementPos())
            {
                Controller.StateMachine.ApplyState<EditorCrouseBuildFieldState>();
            }
            else
            {
                Controller.StateMachine.ApplyState<EditorCrouseCreateLevelInfoState>();
            }
            Model.SetChanged();
        }
    }
}
