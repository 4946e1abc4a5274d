/*
 * Replays rotate-side troubles on the navigator strategy during solution playback. After each step
 * it calls ChangeRotatingSide with the count of troubles starting at the next step, then with the
 * count ending there.
 */
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.Strategy;

namespace ShadowPuzzles.UI.LevelSolutionUtils.CrouserUtils
{
	internal sealed class LevelCrouserRotateSideUtil : LevelSolutionUtil<TroubleChangeCrouserRotateSideInfo>
	{
		private NavigatorStrategy _navigatorStrategy;

		public LevelCrouserRotateSideUtil(EditorCrouseSceneController controller) : base(controller.Model)
		{
			_navigatorStrategy = controller.CrouseNavigator.Strategy;
		}

		public override void NextStep()
		{
			base.NextStep();

			var troubleCount = LstTroubles.FindAll(item => item.StepForAction == CurrentStep + 1).Count;

			if (troubleCount != 0)
			{
				_navigatorStrategy.ChangeRotatingSide(troubleCount);
			}

			if (IsFirstStep == true)
			{
				// On the first step every trouble ending at or after the next step counts. For
				// example, a trouble at step 4 lasting 2 ends at 6 and counts when the next step
				// is 1.
				troubleCount = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep >= CurrentStep + 1).Count;
			}
			else
			{
				troubleCount = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep == CurrentStep + 1).Count;
			}
			
			if(troubleCount != 0)
			{
				_navigatorStrategy.ChangeRotatingSide(troubleCount);
			}
		}
	}
}
