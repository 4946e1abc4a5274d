/*
 * Applies empty-element troubles on a mozaik level. On each step that matches a trouble, a random
 * movable element trades positions with the element on the level's empty cell.
 */
using System;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.UI.EditorMozaik;
using SyroLio.Utils;

namespace ShadowPuzzles.UI.LevelSolutionUtils.MozaikUtils
{
    internal sealed class LevelChangeEmptyElementUtil : LevelSolutionUtil<TroubleChangeEmptyElementTypeInfo>
    {
        private readonly EditorMozaikSceneController _controller;

        public LevelChangeEmptyElementUtil(EditorMozaikSceneController controller) : base(controller.Model)
        {
            _controller = controller;
        }

        /// <summary>
        /// The controller's model, typed as MozaikLevelInfo; the base class was built from
        /// controller.Model as well.
        /// </summary>
        private MozaikLevelInfo Model
        {
            get { return _controller.Model; }
        }

        public override void NextStep()
        {
            base.NextStep();

            LstTroubles.ForEach((trouble) =>
            {
                if (trouble.StepForAction == CurrentStep)
                {
                    ApplyTrouble(trouble);
                }
            });
        }

	    /// <summary>
	    /// Finds the empty element on the field by position and uses its field index in
	    /// Model.LstPuzzleElements, so both lists must share one order. The random index is used in
	    /// the same way. The trouble stores the empty element's index.
	    /// </summary>
	    private void ApplyTrouble(TroubleChangeEmptyElementTypeInfo trouble)
	    {
		    PuzzleElementController emptyPuzzleElement = FieldController.Instance.GetElementByPos(Model.EmptyElementPos);
		    Int32 emptyElementIndex = FieldController.Instance.LstPuzzlesElements.IndexOf(emptyPuzzleElement);
			SwapElements<PositionInField>.Swap(ref this.Model.LstPuzzleElements[this.GetRandomMovedElementIndex()].Position, ref this.Model.LstPuzzleElements[emptyElementIndex].Position);
		    trouble.TargetIndex = emptyElementIndex;
	    }
    }
}
