using SyroLio.Core;
using ShadowPuzzles.UI.PopUps;

namespace SyroLio.UI.Commands
{
	/// <summary>
	/// Shows a message in a pop-up and finishes when the pop-up closes.
	/// </summary>
	public sealed class PromptDialogCommand : MonoCommand<PromptDialogCommand>
	{
		public class Parameters
		{
			public readonly string Message;

			public Parameters(string message)
			{
				Message = message;
			}
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			UIManager.OpenPopUp<MessagePopUpController>(((Parameters)args[0]).Message).Closed += OnPopUpClosed;
		}

		private void OnPopUpClosed(UIPopUpController popUp)
		{
			FinishCommand(true);
		}
	}
}
