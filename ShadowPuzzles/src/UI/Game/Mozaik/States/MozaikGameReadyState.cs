/*
 * Ready state for the mosaic game that turns on the finger navigator so taps move pieces.
 */
using SyroLio.Extentions;
using ShadowPuzzles.UI.Game.States;
namespace ShadowPuzzles.UI.Game.Mozaik.States
{
	internal sealed class MozaikGameReadyState : GameReadyState
	{

		public MozaikGameReadyState()
		{
		}

		protected override void TurnOnNavigator()
		{
			Controller.FingerNavigator.TurnOn(true);
		}
		
		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
		}
	}
}
