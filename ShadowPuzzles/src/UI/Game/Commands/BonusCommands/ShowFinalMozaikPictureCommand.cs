/*
 * Shows the full mozaik image while this command runs and hides it when its resources are
 * released.
 */
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	[Singletone]
	internal sealed class ShowFinalMozaikPictureCommand : GameCommand
	{
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			View.MozaikFullImage.gameObject.SetActive(true);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.MozaikFullImage.gameObject.SetActive(false);
		}

		#endregion
	}
}
