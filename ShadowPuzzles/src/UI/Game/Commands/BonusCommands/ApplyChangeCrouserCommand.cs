/*
 * Bonus that lets the player pick another navigator type from a popup opened with the current
 * type. When the popup closes, its result is taken as the new type. The command succeeds only if
 * the type actually changed.
 */
using SyroLio.UI;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.Domain.Crouser;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	[Singletone]
	internal sealed class ApplyChangeCrouserCommand : GameCommand
	{
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			GameChangeCrouserTypePopUpController changeCrouserPopUp = UIManager.OpenPopUp<GameChangeCrouserTypePopUpController>(Controller.CrouseNavigator.Model.CrouserType);
			changeCrouserPopUp.Closed += OnPopUpClosed;
		}
		
		#endregion

		private void OnPopUpClosed(UIPopUpController popUp)
		{
			// Result is unboxed as int before the enum cast, so the popup must store an int.
			CrouserType newCrouserType = (CrouserType)(int)popUp.Result;

			if (newCrouserType != Controller.CrouseNavigator.Model.CrouserType)
			{
				Controller.CrouseNavigator.Model.CrouserType = newCrouserType;
				Controller.CrouseNavigator.Model.SetChanged();
				FinishCommand(true);
				return;
			}

			// Picking the current type again finishes with false.
			FinishCommand(false);
		}
	}
}
