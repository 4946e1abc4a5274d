/*
 * Trouble that swaps the elements at FirstElementIndex and SecondElementIndex, which default to 0
 * and 1. Its description has no index or duration part.
 */
namespace ShadowPuzzles.Domain.Troubles
{
	public sealed class TroubleSwapElementInfo:TroubleInfo
	{
		public int FirstElementIndex;
		public int SecondElementIndex = 1;
		
		public override TroubleType Type
		{
			get { return TroubleType.Swap_Elements; }
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format("swap two elements");
			}
		}

		public override TroubleInfo GetClone()
		{
			return new TroubleSwapElementInfo ()
				{
					FirstElementIndex = FirstElementIndex,
					SecondElementIndex = SecondElementIndex
				};
		}
	}
}
