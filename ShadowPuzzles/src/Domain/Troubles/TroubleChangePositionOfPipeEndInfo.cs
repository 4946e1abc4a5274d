/*
 * Trouble that moves one pipe end point, recording a target and a second element index. GetClone
 * copies both, and TroubleInfo.Clone adds the step.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleChangePositionOfPipeEndInfo:TroubleInfo
	{
		public int TargetElementIndex;
		public int SecondElementIndex;
		
		public override TroubleType Type
		{
			get { return TroubleType.Change_Position_Of_Pipe_End; }
		}

		public override string Description
		{
			get
			{
				return base.Description + "move one of pipe end points";
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleChangePositionOfPipeEndInfo
				{
					TargetElementIndex = TargetElementIndex,
					SecondElementIndex = SecondElementIndex
				};
		}
	}
}
