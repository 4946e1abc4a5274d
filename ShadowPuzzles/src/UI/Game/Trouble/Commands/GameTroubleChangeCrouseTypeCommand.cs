/*
 * Trouble that switches the crouse navigator to another crouser type and switches it back when the
 * opposite effect runs. The start saves the current type, writes the target type and marks the
 * model changed. The opposite effect shakes the navigator and restores the saved type only after
 * the shake time, in OnScheduledUpdate, which also finishes the command.
 */
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Troubles;

using SyroLio.Utils;
using SyroLio.Core;

using UnityEngine;

using ShadowPuzzles.UI.Game.Crouser.States;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    internal sealed class GameTroubleChangeCrouseTypeCommand : GameTroubleWithInfoCommand<TroubleChangeCrouserTypeInfo>
    {
        /// <summary>
        /// The type in use before StartMakeTrouble; OnScheduledUpdate restores this value.
        /// </summary>
        private CrouserType _previousCrouserType;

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
                return TroubleInfo.StepForAction + TroubleInfo.DurationInStep;
            }
        }

        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            PlayNavigatorAnim();
            // Saved before it is overwritten so the opposite effect can restore it.
            _previousCrouserType = Controller.CrouseNavigator.Model.CrouserType;
            Controller.CrouseNavigator.Model.CrouserType = TroubleInfo.TargetCrouserType;
            Controller.CrouseNavigator.Model.SetChanged();
        }

        #endregion

        #region Public Methods

        public override void MakeOppositeEffect()
        {
            PlayNavigatorAnim();
            ScheduleUpdate(EffectAnimTime);
        }
        #endregion

        #region Private Methods

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            // Restores only if the type is still the target. If something else changed the type in
            // the meantime, that newer type is kept.
            if (Controller.CrouseNavigator.Model.CrouserType == TroubleInfo.TargetCrouserType)
            {
                Controller.CrouseNavigator.Model.CrouserType = _previousCrouserType;
                Controller.CrouseNavigator.Model.SetChanged();
            }
            // Finishes whether or not the type was restored.
            FinishCommand(true);
        }

        private void PlayNavigatorAnim()
        {
            // Shakes the navigator around the z axis by 45 degrees over EffectAnimTime; both
            // effects use it.
            Controller.CrouseNavigator.View.gameObject.ShakeRotation(new Vector3(0, 0, 45), EffectAnimTime, 0);
        }

        #endregion
    }
}
