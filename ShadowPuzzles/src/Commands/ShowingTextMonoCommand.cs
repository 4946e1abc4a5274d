/*
 * Types out the text of one or more UI Text labels letter by letter: on start it stores each
 * label's text and blanks it, waits the given delay, then on each scheduled update adds one
 * character, moving to the next label once one is full. It finishes after the last label or at the
 * first null one.
 */
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.Commands
{
	public class ShowingTextMonoCommand : StateCommand
	{
		public class Params
		{
			public readonly Text[] ShowingTxt;
			public readonly float Delay;

			public Params(Text[] text, float delay = 0)
			{
				ShowingTxt = text;
				Delay = delay;
			}

			public Params(Text text, float delay = 0)
			{
				ShowingTxt = new Text[] {text};
				Delay = delay;
			}
		}

		private Params _params;
		private string[] _message;
		private int _countLetter;
		private int _countTxt;

		public ShowingTextMonoCommand()
		{

		}

		protected override void OnStart(object[] args)
		{
			// The first argument must be a Params instance.
			_params = args[0] as Params;
			
			_message = new string[_params.ShowingTxt.Length];

			for (int i = 0; i < _params.ShowingTxt.Length; ++i)
			{
				// Typing ends at a null label, so it and the labels after it are left as they are.
				if (_params.ShowingTxt [i] == null)
					break;
				_message [i] = _params.ShowingTxt [i].text;
				_params.ShowingTxt [i].text = string.Empty;
			}

			_countTxt = 0;
			_countLetter = 0;
			ScheduleUpdate(_params.Delay, false);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
			if (_params.ShowingTxt.Length <= _countTxt || _params.ShowingTxt[_countTxt] == null)
			{
				UnscheduleUpdate();
				FinishCommand(true);
			}
			else
			{
				if (_countTxt == 0 && _countLetter == 0)
				{
					// The one-shot delay has passed, so from the first tick on a repeating update
					// with interval 0 drives the typing.
					ScheduleUpdate(0, true);
				}
				if (_countTxt == _params.ShowingTxt.Length)
				{
					UnscheduleUpdate();
					FinishCommand(true);
				} 
				else if (_countLetter == _message[_countTxt].Length)
				{
					// Moving to the next label costs a tick of its own: labels "ab" and "c" take
					// six ticks, five to type and advance and one to finish.
					_countLetter = 0;
					++_countTxt;
				} 
				else
				{
					_params.ShowingTxt[_countTxt].text += _message[_countTxt][_countLetter];
					++_countLetter;
				}
			}
		}
	}
}
