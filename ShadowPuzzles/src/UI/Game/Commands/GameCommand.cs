/*
 * Base for game commands, exposing the game scene controller's view and model as shortcuts.
 */
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Commands
{
	internal abstract class GameCommand : StateWithComponentCommand<GameSceneController>
	{
		protected GameView View
		{
			get { return Controller.View; }
		}

		protected GameModel Model
		{
			get { return Controller.Model; }
		}
	}
}
