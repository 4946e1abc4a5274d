/*
 * The crouser editor's view. It exposes its containers, buttons, sliders, toggle and input fields
 * for the editor states, along with a colour palette list. When its CrouserLevelInfo model
 * changes, it copies the width, height, gate type and both step counts into the controls. It also
 * enables Play only for a level marked as solvable.
 */
using System.Collections.Generic;

using SyroLio.UI;

using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Elements;

using UnityEngine;
using UnityEngine.UI;


namespace ShadowPuzzles.UI.EditorCrouse
{
	public sealed class EditorCrouseView : MGComponentWithModel<CrouserLevelInfo>
	{
		#region Fields

		public RectTransform TrnsfBackgroundElements;

		public RectTransform TrnsfPuzzleElements;

		public RectTransform TrnsfCrouse;



		public Button BtnPlay;

		public Button BtnMixPuzzles;

        public Button BtnChangeNavigatorType;
	

		public Slider SldrFieldHeight;

		public Slider SldrFieldWidth;


		public Toggle TglIsVerticalGate;

		public Button BtnToMenu;

		public Button BtnTroubles;

		public InputField InptNeedStepForResolve;

		public InputField InptNeedStepForResolveManualy;


		public Text TxtEditorState;

		[SerializeField]
		private Text _txtFieldWidth;

		[SerializeField]
		private Text _txtFieldHeight;


		/// <summary>
		/// The list object is created once in the constructor and never replaced, but its contents
		/// can change.
		/// </summary>
		internal readonly List<PuzzleElementController> LstColorPalette;

		#endregion

		public EditorCrouseView()
		{
			LstColorPalette = new List<PuzzleElementController>();

        }

        protected override void OnStart()
        {
            base.OnStart();

            // Limits both step fields to integer input.
            InptNeedStepForResolve.contentType = InputField.ContentType.IntegerNumber;
            InptNeedStepForResolveManualy.contentType = InputField.ContentType.IntegerNumber;
        }

        protected override void OnModelChanged(CrouserLevelInfo model)
		{
			_txtFieldWidth.text = Model.Width.ToString();
			_txtFieldHeight.text = Model.Height.ToString();

			TglIsVerticalGate.isOn = Model.IsVerticalGatesType;

			InptNeedStepForResolve.text = Model.StepsToResolve.ToString();

			InptNeedStepForResolveManualy.text = Model.ManuallyStepsToResolve.ToString();

			// Play works only while IsLevelHaveSolution is true. In this code, changing a level's
			// troubles sets that flag to false.
			BtnPlay.interactable = Model.IsLevelHaveSolution;
		}
	}
}
