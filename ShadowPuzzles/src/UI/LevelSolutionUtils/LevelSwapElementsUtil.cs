/*
 * On each step, every swap trouble scheduled for the current step swaps the positions of two
 * random movable elements and records their indexes.
 */
using System;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain.Troubles;
using SyroLio.Utils;
using System.Collections.Generic;

namespace ShadowPuzzles.UI.LevelSolutionUtils
{
	internal sealed class LevelSwapElementsUtil : LevelSolutionUtil<TroubleSwapElementInfo>
	{
		private readonly List<Int32> _lstCurrentSwapElements;

        public LevelSwapElementsUtil(Domain.LevelInfo levelInfo) : base(levelInfo)
        {
			_lstCurrentSwapElements = new List<int>();
        }

        public override void NextStep()
        {
            base.NextStep();

	        _lstCurrentSwapElements.Clear();

            // base.NextStep runs first, so CurrentStep already names this step.
            LstTroubles.FindAll((item) => item.StepForAction == CurrentStep)
                      .ForEach((item) => { RandomElementsSwapping(item); });
        }

        private void RandomElementsSwapping(TroubleSwapElementInfo trouble)
        {
	        trouble.FirstElementIndex = GetRandomMovedElementIndex();
			Int32 firstElementType = FieldController.Instance.LstPuzzlesElements[trouble.FirstElementIndex].Model.Type;
            // Makes up to 100 tries for a second element of another type; if none is found, the
            // last pick is swapped anyway.
            for (int i = 100; i > 0; i--)
            {
                trouble.SecondElementIndex = GetRandomMovedElementIndex(trouble.FirstElementIndex);
                if (FieldController.Instance.LstPuzzlesElements[trouble.SecondElementIndex].Model.Type != firstElementType)
                {
                    break;
                }
            }
			
			// The positions are swapped by reference on the element models, so the field elements
			// themselves move.
			SwapElements<PositionInField>.Swap(
                ref FieldController.Instance.LstPuzzlesElements[trouble.FirstElementIndex].Model.Position,
                ref FieldController.Instance.LstPuzzlesElements[trouble.SecondElementIndex].Model.Position);

            // The trouble ends up with its indexes exchanged, so FirstElementIndex holds the
            // element that was picked second.
            SwapElements<Int32>.Swap(
                ref trouble.FirstElementIndex,
                ref trouble.SecondElementIndex);
           
        }
	}
}
