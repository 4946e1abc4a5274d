/*
 * An editor for change-crouser-type troubles that adds a duration field, a navigator preview of
 * the target crouser type and a button that opens a type picker. OnStart replaces the model the
 * base had just created, then initializes the navigator from the new model's TargetCrouserType.
 * When the picker closes with a different type, the trouble model and the navigator's model both
 * take it and report a change.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.PopUps;
using UnityEngine;
using UnityEngine.UI;
using ShadowPuzzles.Domain.Crouser;
using SyroLio.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	internal sealed class CreatorChangeCrouserTypeController : TroubleCreatorController<TroubleChangeCrouserTypeInfo>
	{
		[SerializeField]
		private InputField _inptStepDuration;

		[SerializeField]
		private CrouseNavigatorController _navigator;

		[SerializeField]
		private Button _btnChangeNavigatorType;

		#region Initialize

		protected override void OnStart()
		{
			base.OnStart();

			// base.OnStart has already assigned a new instance; this one replaces it before the
			// navigator reads TargetCrouserType.
			Model = new TroubleChangeCrouserTypeInfo();
			_navigator.InitializeCrouser(Model.TargetCrouserType, false);


			_inptStepDuration.contentType = InputField.ContentType.IntegerNumber;
			_inptStepDuration.onEndEdit.AddListener(OnEndInputDuration);

			_btnChangeNavigatorType.onClick.AddListener(OnChangeNavigatorTypeClick);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_btnChangeNavigatorType.onClick.RemoveListener(OnChangeNavigatorTypeClick);
		}

		private void OnEndInputDuration(string value)
		{
			int intValue;
			if (int.TryParse(value, out intValue))
			{
				// Clamps to the configured duration bounds; unparseable text is ignored.
				intValue = Mathf.Clamp(intValue, AppConfig.Troubles.MinTroubleDuration, AppConfig.Troubles.MaxTroubleDuration);

				Model.DurationInStep = intValue;
				Model.SetChanged();
			}
		}

		protected override void OnModelChanged(TroubleChangeCrouserTypeInfo model)
		{
			base.OnModelChanged(model);

			_inptStepDuration.text = Model.DurationInStep.ToString();
		}

		private void OnChangeNavigatorTypeClick()
		{
			// The current target type goes to the picker as its argument, and the result is read
			// when Closed fires.
			var popUp = UIManager.OpenPopUp<GameChangeCrouserTypePopUpController>(Model.TargetCrouserType);
			popUp.Closed += OnPopUpClosed;
		}

		private void OnPopUpClosed(UIPopUpController popUp)
		{
			// Result is boxed; the as-cast gives an empty nullable when the pop-up closes with
			// anything other than a CrouserType, and then nothing changes.
			CrouserType? type = popUp.Result as CrouserType?;

			if (type.HasValue)
			{
				// Choosing the type already set returns early, so no change is reported.
				if (type.Value == Model.TargetCrouserType) return;

				Model.TargetCrouserType = type.Value;

				// Updates the preview navigator as well, so it shows the same type as the trouble
				// model.
				_navigator.Model.CrouserType = Model.TargetCrouserType;
				_navigator.Model.SetChanged();

				Model.SetChanged();
			}
			
		}

		#endregion
	}
}
