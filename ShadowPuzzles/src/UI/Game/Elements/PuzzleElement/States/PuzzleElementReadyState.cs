/*
 * Passes presses on the view to the controller's Clicked event, but only while the piece is in
 * this state, so presses made during a move are dropped.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.Game.Elements;
namespace ShadowPuzzles.UI.Game.Elements.PuzzleElement.States
{
	public class PuzzleElementReadyState : PuzzleElementState
	{
		public PuzzleElementReadyState()
		{
		}
		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			View.Pressed += OnBtnClick;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			View.Pressed -= OnBtnClick;
		}

		void OnBtnClick()
		{
			ActionUtils.SafeInvoke(Controller.Clicked, Controller);
		}
	}
}
