/*
 * An editor for blow-shadow troubles that adds a duration-in-steps field to the base creator's
 * step field. Typed text is parsed and clamped to the configured minimum and maximum durations,
 * then written to the model. When the model changes, its duration is written back into the field.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	internal sealed class CreatorBlowShadowController : TroubleCreatorController<TroubleBlowShadowInfo>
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
            if(int.TryParse(value,out intValue))
            {
                // A value below the configured minimum becomes the minimum, and one above the
                // maximum becomes the maximum. Text that does not parse leaves the model
                // unchanged.
                intValue = Mathf.Clamp(intValue, AppConfig.Troubles.MinTroubleDuration, AppConfig.Troubles.MaxTroubleDuration);

                Model.DurationInStep = intValue;
                Model.SetChanged();
            }
        }

        protected override void OnModelChanged(TroubleBlowShadowInfo model)
        {
            base.OnModelChanged(model);

            // Reads from the model, so after a model change the field shows the stored, clamped
            // value rather than what was typed.
            _inptStepDuration.text = Model.DurationInStep.ToString();
        }

        #endregion
    }
}
