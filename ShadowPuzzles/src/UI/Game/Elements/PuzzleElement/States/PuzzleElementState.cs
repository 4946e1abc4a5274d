/*
 * Base for piece states that gives them short access to the controller's view and model.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
namespace ShadowPuzzles.UI.Game.Elements.PuzzleElement.States
{
	public abstract class PuzzleElementState : StateWithComponentCommand<PuzzleElementController>
	{
		protected PuzzleElementState()
		{
		}

		public PuzzleElementView View { get { return Controller.View; }  }

		public PuzzleElementInfo Model { get { return Controller.Model; } }
	}
}
