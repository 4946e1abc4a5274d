/*
 * Bonus that adds extra moves one at a time so the counter visibly climbs, and finishes the
 * command after the last one.
 */
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	[Singletone]
	internal sealed class ApplyAditionalStepsCommand : GameCommand
	{
		private int _needAddSteps;
		
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			// A percentage of the starting moves, truncated, with a minimum. E.g. 20 moves at 25%
			// give 5, while 10 moves at 10% give 1, which is raised to MinAditionalSteps.
			_needAddSteps = (int)(Model.StartStepLeft * (AppConfig.GameBonuses.AditionalStepsPersent / 100f));
			if (_needAddSteps < AppConfig.GameBonuses.MinAditionalSteps)
			{
				_needAddSteps = AppConfig.GameBonuses.MinAditionalSteps;
			}

			// Spreads the additions over AddStepAnimTime, e.g. 5 steps in 1 s repeat every 0.2 s.
			ScheduleUpdate(AppConfig.AnimationTiming.AddStepAnimTime / _needAddSteps, true);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			Model.AddAditionalSteps(1);
			Model.SetChanged();

			_needAddSteps--;
			if (_needAddSteps <= 0)
			{
				UnscheduleUpdate();
				FinishCommand(true);
			}
		}

		#endregion
	}
}
