/*
 * Trouble that shakes the crouse navigator and calls ChangeRotatingSide(1) on its strategy, then
 * makes the same call again when the opposite effect runs. Only the opposite effect schedules the
 * finish, after EffectAnimTime, so the command stays active between the two calls.
 */
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Troubles;

using SyroLio.Utils;
using SyroLio.Core;

using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.States;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    internal sealed class GameTroubleChangeCrouserRotateWiseCommand : GameTroubleWithInfoCommand<TroubleChangeCrouserRotateSideInfo>
    {
        #region Public Property

        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.ChangeCrouseTypeAnimTime;
            }
        }

        public override bool IsHasOppositeEffect
        {
            get
            {
                return true;
            }
        }

        public override int StepForOppositeEffect
        {
            get
            {
                // Sum of the action step and the duration in steps: for example, 2 + 4 = 6.
                return TroubleInfo.StepForAction + TroubleInfo.DurationInStep;
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            PlayNavigatorAnim();
            Controller.CrouseNavigator.Strategy.ChangeRotatingSide(1);
        }

        #endregion

        #region Public Methods

        public override void MakeOppositeEffect()
        {
            PlayNavigatorAnim();
            // Repeats the start call exactly.
            Controller.CrouseNavigator.Strategy.ChangeRotatingSide(1);
            ScheduleUpdate(EffectAnimTime);
        }
        #endregion

        #region Private Methods

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // Runs after the shake time scheduled by MakeOppositeEffect and ends the command as
            // successful.
            FinishCommand(true);
        }

        private void PlayNavigatorAnim()
        {
            Controller.CrouseNavigator.View.gameObject.ShakeRotation(new Vector3(0, 0, 45), EffectAnimTime, 0);
        }

        #endregion
    }
}
