/*
 * Replays crouser-type troubles on the navigator's model during solution playback, using the step
 * after CurrentStep. It restores the starting type when a trouble begins and sets the trouble's
 * target type when one ends.
 */
using System.Collections.Generic;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;

namespace ShadowPuzzles.UI.LevelSolutionUtils.CrouserUtils
{
	internal sealed class LevelCrouserTypeUtil : LevelSolutionUtil<TroubleChangeCrouserTypeInfo>
	{
		private readonly CrouseNavigatorController _crouseNavigator;
		private readonly CrouserType _startingCrouserType;

		public LevelCrouserTypeUtil(EditorCrouseSceneController controller) : base(controller.Model)
		{
			_crouseNavigator = controller.CrouseNavigator;
			// The scene model's crouser type is stored before ResetProgress and later used to
			// restore the navigator.
			_startingCrouserType = controller.Model.Crouser;

			ResetProgress();
		}

		public override void NextStep()
		{
			base.NextStep();

			List<TroubleChangeCrouserTypeInfo> troubles;

			troubles = LstTroubles.FindAll(item => item.StepForAction == CurrentStep + 1);

			foreach (var info in troubles)
			{
				// A trouble starting at the next step restores the starting type, but only when
				// the navigator shows that trouble's target.
				if (_crouseNavigator.Model.CrouserType == info.TargetCrouserType)
				{
					_crouseNavigator.Model.CrouserType = _startingCrouserType;
				}
			}

			if (IsFirstStep == true)
			{
				troubles = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep >= CurrentStep + 1);
			}
			else
			{
				troubles = LstTroubles.FindAll(item => item.StepForAction + item.DurationInStep == CurrentStep + 1);
			}

			// Troubles ending at the next step set their target type; on the first step, troubles
			// ending at or after it do too. With several, the last one in the list wins.
			foreach (var info in troubles)
			{
				_crouseNavigator.Model.CrouserType = info.TargetCrouserType;
			}
		}
	}
}
