/*
 * A trouble command that moves the element at TargetElementIndex onto the second element's
 * position and the second element onto the target's, both over TroubleMoveElementTime, then
 * finishes itself once that time has passed. It does not override IsTroubleCorrect, so the base
 * value of true applies and no position check is made before the move.
 */
using ShadowPuzzles.Domain.Troubles;
using SyroLio.Extentions;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Crouser.Commands;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Swaps the positions of two elements; it is permanent and has no opposite effect.
    /// </summary>
    internal sealed class GameTroubleChangePositionOfPipeEndCommand : GameTroubleWithInfoCommand<TroubleChangePositionOfPipeEndInfo>
    {
        #region Public Property
        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.TroubleMoveElementTime;
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            // Both positions are read before moving, because Move may update Model.Position right
            // away.
            var previousSecondPosition = FieldController.Instance.LstPuzzlesElements[TroubleInfo.SecondElementIndex].Model.Position;
            var previousTargetPosition = FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex].Model.Position;

            // The two moves run at the same time with the same duration, so both elements arrive
            // together.
            FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex].Move(previousSecondPosition, EffectAnimTime);
            FieldController.Instance.LstPuzzlesElements[TroubleInfo.SecondElementIndex].Move(previousTargetPosition, EffectAnimTime);

            // The delay equals the move time, so completion is reported only after both animations
            // have had time to end.
            ScheduleUpdate(EffectAnimTime);
        }
        #endregion

        #region Private Methods
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // This is the only place the command finishes, after the delay started in
            // StartMakeTrouble.
            this.FinishCommand(true);
        }
        #endregion
    }
}
