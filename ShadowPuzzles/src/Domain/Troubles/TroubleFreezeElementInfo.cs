/*
 * Trouble that freezes the element at TargetElementIndex for DurationInStep steps, default 1. For
 * example, step 2 with duration 3 is described as On 2 th step freeze element for 3 steps.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleFreezeElementInfo:TroubleInfo
	{
		public int TargetElementIndex;
		public int DurationInStep = 1;
		
		public override TroubleType Type
		{
			get { return TroubleType.Freeze_Elements; }
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format("freeze element for {0} steps",DurationInStep);
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleFreezeElementInfo
				{
					TargetElementIndex = TargetElementIndex,
					DurationInStep = DurationInStep
				};
		}
	}
}
