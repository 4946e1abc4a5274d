/*
 * Trouble that shakes the crouse navigator and changes its rotating power through the navigator
 * strategy, then reverses it when the opposite effect runs. Both calls pass an amount of 1, with
 * the flag true on start and false on reversal. Only the reversal schedules completion, after
 * EffectAnimTime.
 */
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Troubles;

using SyroLio.Utils;
using SyroLio.Core;

using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.States;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    internal sealed class GameTroubleChangeCrouserRotatePowerCommand : GameTroubleWithInfoCommand<TroubleChangeCrouserRotatePowerInfo>
    {
        #region Public Property

        public override float EffectAnimTime
        {
            get
            {
                // Reuses the crouser type change duration for both the shake and the finish delay.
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
                // Step for the opposite effect: an action at step 4 lasting 3 steps gives 7.
                return TroubleInfo.StepForAction + TroubleInfo.DurationInStep;
            }
        }

        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            PlayNavigatorAnim();
            Controller.CrouseNavigator.Strategy.ChangeRotatingPower(true, 1);
        }

        #endregion

        #region Public Methods

        public override void MakeOppositeEffect()
        {
            PlayNavigatorAnim();
            // Passes the same amount as at start, with the flag set to false.
            Controller.CrouseNavigator.Strategy.ChangeRotatingPower(false, 1);
            ScheduleUpdate(EffectAnimTime);
        }
        #endregion

        #region Private Methods

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            FinishCommand(true);
        }

        private void PlayNavigatorAnim()
        {
            Controller.CrouseNavigator.View.gameObject.ShakeRotation(new Vector3(0, 0, 45), EffectAnimTime, 0);
        }

        #endregion
    }
}
