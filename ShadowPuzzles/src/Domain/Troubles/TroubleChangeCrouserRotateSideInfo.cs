/*
 * Trouble that changes the crouser's rotation side for DurationInStep steps. Its description is
 * appended to the base step prefix, for example On 2 th step change cursor rotate side for 1
 * steps.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleChangeCrouserRotateSideInfo:TroubleInfo
	{
		public int DurationInStep = 1;
		
		public override TroubleType Type
		{
			get { return TroubleType.Change_Crouser_Rotate_Side; }
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format("change cursor rotate side for {0} steps",DurationInStep);
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleChangeCrouserRotateSideInfo ()
				{
					DurationInStep = DurationInStep
				};
		}
	}
}
