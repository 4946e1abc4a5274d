/*
 * Stop state that adds no behaviour, so while it is active no taps are handled.
 */
namespace ShadowPuzzles.UI.Game.Elements.FingerNavigator.States
{
	internal sealed class FingerNavigatorStopState : FingerNavigatorState
	{
		public FingerNavigatorStopState()
		{
		}
	}
}
