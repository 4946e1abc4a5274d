/*
 * Trouble that picks another element, identified by TargetIndex, to act as the empty one. Its
 * description has no duration part.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	sealed class TroubleChangeEmptyElementTypeInfo:TroubleInfo
	{
		public int TargetIndex;
		
		public override TroubleType Type
		{
			get { return TroubleType.Change_Empty_Element; }
		}

		public override string Description
		{
			get
			{
				return base.Description + "choose other element as empty";
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleChangeEmptyElementTypeInfo
				{
					TargetIndex = TargetIndex
				};
		}
	}
}
