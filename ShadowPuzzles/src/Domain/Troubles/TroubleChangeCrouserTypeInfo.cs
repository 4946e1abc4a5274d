/*
 * Trouble that switches the crouser to TargetCrouserType for DurationInStep steps.
 */
using ShadowPuzzles.Domain.Crouser;

namespace ShadowPuzzles.Domain.Troubles
{
    sealed class TroubleChangeCrouserTypeInfo : TroubleInfo
    {
        public CrouserType TargetCrouserType;
        public int DurationInStep = 1;

        public override TroubleType Type
        {
            get { return TroubleType.Change_Crouser_Type; }
        }

        /// <summary>
        /// Both fields go into the text after the base step prefix. Step 4, a target type that
        /// formats as T and a duration of 2 read On 4 th step change cursor type to T for 2 steps.
        /// </summary>
        public override string Description
        {
            get
            {
                return base.Description + string.Format("change cursor type to {0} for {1} steps", TargetCrouserType,
                                                           DurationInStep);
            }
        }

        /// <summary>
        /// StepForAction is left for TroubleInfo.Clone to set.
        /// </summary>
        public override TroubleInfo GetClone()
        {
            return new TroubleChangeCrouserTypeInfo ()
            {
            	TargetCrouserType = TargetCrouserType,
				DurationInStep = DurationInStep
            };
        }
    }
}
