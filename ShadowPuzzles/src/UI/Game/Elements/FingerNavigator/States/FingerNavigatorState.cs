/*
 * Common base that ties each finger navigator state to its controller.
 */
using SyroLio.Core;

namespace  ShadowPuzzles.UI.Game.Elements.FingerNavigator.States
{
	internal class FingerNavigatorState : StateWithComponentCommand<FingerNavigatorController>
	{
		public FingerNavigatorState()
		{
		}
	}
}
