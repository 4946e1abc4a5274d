/*
 * Trouble that sets the crouser rotation to 180 degrees for DurationInStep steps, which defaults
 * to 1. GetClone copies only the duration, since TroubleInfo.Clone sets StepForAction on the copy.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleChangeCrouserRotatePowerInfo:TroubleInfo
	{
		public int DurationInStep = 1;
		
		public override TroubleType Type
		{
			get { return TroubleType.Change_Crouser_Rotate_Power_To_180; }
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format("change cursor rotate power to 180 degrees for {0} steps",DurationInStep);
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleChangeCrouserRotatePowerInfo ()
				{
					DurationInStep = DurationInStep
				};
		}
	}
}
