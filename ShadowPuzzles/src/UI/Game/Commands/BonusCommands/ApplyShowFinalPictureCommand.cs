/*
 * Bonus that shows the solved picture until the primary button or touch is released. It starts the
 * show command for the game type, Mozaik or Pipe. On release it terminates that command and
 * finishes.
 */
using UnityEngine;
using ShadowPuzzles.Domain;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	[Singletone]
	internal sealed class ApplyShowFinalPictureCommand : GameCommand
	{
		private GameCommand _commandForShowing;
		
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			if (Model.GameType == GameType.Mozaik)
			{
				_commandForShowing = Controller.StateMachine.Execute<ShowFinalMozaikPictureCommand>();
				return;
			}

			if (Model.GameType == GameType.Pipe)
			{
				_commandForShowing = Controller.StateMachine.Execute<ShowFinalPipeCommand>();
				return;
			}
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// GetMouseButtonUp(0) is true on the frame the button, or an emulated touch, is
			// released.
			if (Input.GetMouseButtonUp(0))
			{
				_commandForShowing.Terminate(true);
				FinishCommand(true);
			}
		}
		
		#endregion
	}
}
