/*
 * Editor view bound to a MozaikLevelInfo. It exposes the buttons, slider, inputs and draggable
 * empty-tile marker that the editor states wire up, and it redraws them from the model. Applying a
 * model sets the slider's range and value. Each model change refreshes the step counts, the size
 * label and the play button, and places the marker on the board cell of the empty tile.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using UnityEngine;
using UnityEngine.UI;
using SyroLio.Core;
using UnityEngine.Assertions;
using ShadowPuzzles.Domain.Mozaik;


namespace ShadowPuzzles.UI.EditorMozaik
{
	public sealed class EditorMozaikView : MGComponentWithModel<MozaikLevelInfo>
	{
		public GameView GameView;
		public Button BtnPlay;
		public Button BtnMixPuzzles, BtnToMenu, BtnChangePuzzleSprite, BtnAddTroubles;
		public Game.Crouser.Elements.Navigator.CrouserJoystickBehaviour EmptyElement;
		public Text TxtEditorState;
		public Slider SldrFieldSize;
		public InputField InptNeedStepForResolve, InptNeedStepForResolveManualy;

		[SerializeField] private Text _txtFieldSize;

		protected override void OnStart()
		{
			base.OnStart();
			// Both step inputs accept only whole numbers, which matches the int.TryParse in the
			// ready state.
			InptNeedStepForResolveManualy.contentType = InputField.ContentType.IntegerNumber;
			InptNeedStepForResolve.contentType = InputField.ContentType.IntegerNumber;
		}

		protected override void OnApplyModel(MozaikLevelInfo model)
		{
			base.OnApplyModel(model);
			if (model != null)
			{
				SldrFieldSize.minValue = MozaikLevelInfo.MinFieldSize;
				SldrFieldSize.maxValue = MozaikLevelInfo.MaxFieldSize;
				SldrFieldSize.value = model.FieldSize;
			}
		}

		protected override void OnModelChanged (MozaikLevelInfo model)
		{
            InptNeedStepForResolve.text = Model.StepsToResolve.ToString();
			_txtFieldSize.text = model.FieldSize.ToString();
			SldrFieldSize.value = model.FieldSize;
			EmptyElement.CachedTransform.position = MonoSingleton<MozaikFieldController>.Instance.GetPosForElement (Model.EmptyElementPos);
			BtnPlay.interactable = Model.IsLevelHaveSolution;
			InptNeedStepForResolveManualy.text = Model.ManuallyStepsToResolve.ToString();
		}
	}
}
