/*
 * Trouble that moves the element at TargetElementIndex outside the field, to TargetThrowPosition,
 * which starts at (0,0). GetClone copies both and leaves the step to TroubleInfo.Clone.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	public sealed class TroubleThrowElementFromFieldInfo:TroubleInfo
	{
		public int TargetElementIndex;
		public PositionInField TargetThrowPosition = new PositionInField(0,0);
		
		public override TroubleType Type
		{
			get { return TroubleType.Move_Element_Outside_Field; }
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format("move element outside field");
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleThrowElementFromFieldInfo()
				{
					TargetElementIndex = TargetElementIndex,
					TargetThrowPosition = TargetThrowPosition
				};
		}
	}
}
