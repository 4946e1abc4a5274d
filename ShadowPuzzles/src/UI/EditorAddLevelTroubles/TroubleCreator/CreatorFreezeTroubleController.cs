/*
 * An editor for freeze troubles that adds a duration-in-steps field to the base creator's step
 * field. Typed values are clamped to the configured duration range and stored on the model. The
 * field is refreshed from the model whenever the model changes.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	internal sealed class CreatorFreezeTroubleController : TroubleCreatorController<TroubleFreezeElementInfo>
	{
		[SerializeField]
		private InputField _inptStepDuration;


		#region Initialize

		protected override void OnStart()
		{
			base.OnStart();

			_inptStepDuration.contentType = InputField.ContentType.IntegerNumber;
			_inptStepDuration.onEndEdit.AddListener(OnEndInputDuration);
		}

		private void OnEndInputDuration(string value)
		{
			int intValue;
			if (int.TryParse(value, out intValue))
			{
				// Entries past either configured bound are set to that bound. Text that fails to
				// parse changes nothing.
				intValue = Mathf.Clamp(intValue, AppConfig.Troubles.MinTroubleDuration, AppConfig.Troubles.MaxTroubleDuration);

				Model.DurationInStep = intValue;
				Model.SetChanged();
			}
		}

		protected override void OnModelChanged(TroubleFreezeElementInfo model)
		{
			base.OnModelChanged(model);

			_inptStepDuration.text = Model.DurationInStep.ToString();
		}

		#endregion
	}
}
