/*
 * Writes args[0] into the Text in args[1], clears it after four seconds and then finishes
 * successfully.
 */
namespace ShadowPuzzles.UI.Commands
{
	using UnityEngine.UI;
	using SyroLio.Core;

	public sealed class ShowTimeTextCommand : StateCommand
	{
		string _textToShow = string.Empty;
		Text _txtOutput;

		const float kTimeForTextShowing = 4.0f;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			_textToShow = args[0] as string;
			_txtOutput = args[1] as Text;

			this._txtOutput.text = this._textToShow;

			this.ScheduleUpdate(kTimeForTextShowing, false);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			// Clears only if the text is unchanged, so text written by someone else meanwhile
			// survives.
			if (_txtOutput.text.Equals(_textToShow))
			{
				_txtOutput.text = string.Empty;
			}

			this.FinishCommand(true);
		}
	}
}
