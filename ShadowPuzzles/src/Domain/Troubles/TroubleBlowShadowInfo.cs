/*
 * Trouble that blows shadow over the field for DurationInStep steps. With StepForAction 3 and a
 * duration of 2, its description reads On 3 th step blow shadow in field for 2 steps.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleBlowShadowInfo:TroubleInfo
	{
		public int DurationInStep = 1;
		
		public override TroubleType Type
		{
			get { return TroubleType.Blow_Shadow; }
		}

		public override string Description
		{
			get
			{	
				return base.Description + string.Format("blow shadow in field for {0} steps",DurationInStep);
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleBlowShadowInfo ()
				{
					DurationInStep = DurationInStep,
				};
		}
	}
}
