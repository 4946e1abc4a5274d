/*
 * Replays rotate-power troubles on the navigator strategy during solution playback. After each
 * step it counts troubles starting at the next step and calls ChangeRotatingPower(false, count).
 * It then counts troubles ending there and calls ChangeRotatingPower(true, count).
 */
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.Strategy;

namespace ShadowPuzzles.UI.LevelSolutionUtils.CrouserUtils
{
	internal sealed class LevelCrouserRotatePowerUtil : LevelSolutionUtil<TroubleChangeCrouserRotatePowerInfo>
	{
		private NavigatorStrategy _navigatorStrategy;

		public LevelCrouserRotatePowerUtil(EditorCrouseSceneController controller) : base(controller.Model)
		{
			_navigatorStrategy = controller.CrouseNavigator.Strategy;
		}

		public override void NextStep()
		{
			base.NextStep();

			var troubleCount = LstTroubles.FindAll(item => item.StepForAction == CurrentStep + 1).Count;

			if (troubleCount != 0)
			{
				_navigatorStrategy.ChangeRotatingPower(false, troubleCount);
			}

			if (IsFirstStep == true)
			{
				// On the first step every trouble ending at or after the next step counts. For
				// example, a trouble at step 2 lasting 3 ends at 5, which counts when the next
				// step is 1.
				troubleCount = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep >= CurrentStep + 1).Count;
			}
			else
			{
				troubleCount = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep == CurrentStep + 1).Count;
			}

			if (troubleCount != 0)
			{
				_navigatorStrategy.ChangeRotatingPower(true, troubleCount);
			}
		}
	}
}
