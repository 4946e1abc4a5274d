/*
 * Base for trouble states, giving them the game controller's view and model through Controller.
 */
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Trouble.States
{
	public class GameTroubleState : StateWithComponentCommand<GameTroubleController>
	{
		public GameTroubleState()
		{
		}

		public GameView View { get { return Controller.GameController.View; } }

		public GameModel Model { get { return Controller.GameController.Model; } }
	}
}
