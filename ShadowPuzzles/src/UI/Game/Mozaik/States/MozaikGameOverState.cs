/*
 * Ends a mosaic game by hiding the finger navigator; on a win it runs the empty-cell command for
 * the navigator's empty cell, which brings the parked piece back into that cell.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.Game.Mozaik.Commands;

namespace ShadowPuzzles.UI.Game.Mozaik.States
{
	internal sealed class MozaikGameOverState : GameOverState
	{

		public MozaikGameOverState()
		{
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			Controller.FingerNavigator.gameObject.SetActive(false);
			if (Reason == GameOverReason.Win)
				Controller.StateMachine.Execute<MovePuzzleToEmptyElementCommand>(Controller.FingerNavigator.EmptyElementPos);
		}
	}
}
