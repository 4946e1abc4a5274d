/*
 * Plays one solution step for the player. It locks the bonuses panel and turns both navigators
 * off, then sends the next stored step to the navigator for the current game type.
 */
using ShadowPuzzles.UI.Game.States;

namespace ShadowPuzzles.UI.Game.Commands
{
	internal sealed class GameAutoStepCommand : GameCommand
	{		
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			
			Controller.BonusesPanel.Interactable = false;
			Controller.FingerNavigator.TurnOn(false);
			Controller.CrouseNavigator.TurnOn(false);

			MakeNavigatorStep();
		}

		private void MakeNavigatorStep()
		{
			if (Model.CurrentLevel.LstSolutionSteps.Count > 0)
			{
				if (AppModel.Instance.CurrentGameType == Domain.GameType.Crouser)
				{
					Controller.CrouseNavigator.MakeStep(Model.CurrentLevel.LstSolutionSteps[0]);
				}
				else
				{
					Controller.FingerNavigator.MakeStep(Model.CurrentLevel.LstSolutionSteps[0]);	
				}
				// Removing the step after use makes the next run take the following step.
				Model.CurrentLevel.LstSolutionSteps.RemoveAt(0);
			}
			else
			{
				// With no stored steps left, the game ends with NotEnoughtSteps.
				Controller.StateMachine.ApplyState(Controller.Strategy.GameOverState, GameOverState.GameOverReason.NotEnoughtSteps);
			}
		}
		
		#endregion
	}
}
