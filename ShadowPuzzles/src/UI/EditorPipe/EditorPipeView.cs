/*
 * Redraws the pipe editor's controls from its EditorPipeModel each time the model reports a
 * change. The model's ShowLevelInStart flag picks which layout is on screen. That flag decides
 * where the empty-slot marker sits, which of the two toggle buttons shows, and whether the editing
 * controls are visible. Play and the start-layout toggle are enabled only when the level has a
 * solution.
 */
using System.Collections.Generic;
using SyroLio.UI;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.Utils;
using ShadowPuzzles.Domain;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorPipe
{
    public sealed class EditorPipeView : MGComponentWithModel<EditorPipeModel>
    {
        /// <summary>
        /// Palette elements, one per element type, which the initialize state fills before it
        /// assigns the model; OnModelChanged walks this list.
        /// </summary>
        public readonly List<PipePuzzleElementController> LstDrawingElements;
        
        public GameView GameView;

        public Button BtnPlay;
        
        public Button BtnMixPuzzles;
        
        public Button BtnClearField;
        
        public Button BtnTroubles;

        public Button BtnShowLevelFinish;

        public Button BtnShowLevelInStart;

        public InputFieldAdapter InputAdapter;
        
        public CrouserJoystickBehaviour EmptyElement;
        
        public Button BtnToMenu;
        
        public InputField InptNeedStepForResolve;
        
        public InputField InptNeedStepForResolveManualy;

        public Text TxtEditorState;

		public EditorPipeView()
		{
            LstDrawingElements = new List<PipePuzzleElementController>();
		}

        protected override void OnStart()
        {
            base.OnStart();

            // Both step-count fields accept only whole numbers, so their text can be parsed as an
            // int.
            InptNeedStepForResolve.contentType = InputField.ContentType.IntegerNumber;
            InptNeedStepForResolveManualy.contentType = InputField.ContentType.IntegerNumber;
        }

        protected override void OnModelChanged(EditorPipeModel model)
        {
            InptNeedStepForResolve.text = Model.Level.StepsToResolve.ToString();
            // In the start layout the marker sits at the level's start empty slot, and otherwise
            // at the finish empty slot.
            PositionInField pos = Model.ShowLevelInStart ? Model.Level.EmptyElementPos : Model.Level.EmptyElementFinalPos;
            EmptyElement.CachedTransform.position = FieldController.Instance.GetPosForElement(pos);
            
            BtnShowLevelInStart.interactable = Model.Level.IsLevelHaveSolution;
            BtnShowLevelFinish.gameObject.SetActive(Model.ShowLevelInStart);
            BtnShowLevelInStart.gameObject.SetActive(!Model.ShowLevelInStart);

            // The palette element whose type equals Model.DrawingType is shown with water on,
            // which marks it as the selected brush; the others are turned off instantly (duration
            // 0).
            LstDrawingElements.ForEach(drawElement => drawElement.TurnWater(drawElement.Type == Model.DrawingType , 0f));

            // Drawing input and the draggable empty marker only work on the finish layout, so both
            // are hidden while the start layout is shown.
            InputAdapter.SetActive(!Model.ShowLevelInStart);
            EmptyElement.SetActive(!Model.ShowLevelInStart);

            BtnPlay.interactable = Model.Level.IsLevelHaveSolution;

            InptNeedStepForResolveManualy.text = Model.Level.ManuallyStepsToResolve.ToString();

            // Status text is wiped on every model change, so a state must set its message after
            // its last SetChanged call or the message is lost.
            TxtEditorState.text = string.Empty;
        }
	}
}
