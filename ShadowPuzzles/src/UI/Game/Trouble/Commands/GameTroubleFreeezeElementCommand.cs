/*
 * Trouble that freezes one puzzle element and unfreezes it when the opposite effect runs. Before
 * starting, it checks that the freeze would still leave the player a movable neighbour of the
 * empty cell. If not, the base start skips the freeze but keeps the command alive until its
 * opposite step, where it finishes at once.
 */
using SyroLio.Core;
using SyroLio.Utils;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Обработчик команды проблемы - заморозка пачзла
    /// </summary>
    internal sealed class GameTroubleFreeezeElementCommand : GameTroubleWithInfoCommand<TroubleFreezeElementInfo>
    {
        #region Public Property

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
                // The opposite-effect step is the action step plus the duration in steps.
                return TroubleInfo.StepForAction + TroubleInfo.DurationInStep;
            }
        }

        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.TroubleFreezeAnimTime;
            }
        }

        public override bool IsTroubleCorrect
        {
            get
            {
                // Evaluated once by the base start and stored in IsTroubleCorrectInStart.
                return IsPlayerNotBlokingByThisFreesing();
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex].FreezeElement(EffectAnimTime);
        }
        #endregion

        #region Public Methods
        public override void MakeOppositeEffect()
        {
            base.MakeOppositeEffect();
            // Only a freeze that actually happened is undone; otherwise the command finishes with
            // no delay.
            if (IsTroubleCorrectInStart)
            {
                // The unfreeze uses its own animation time, while the finish waits EffectAnimTime,
                // which is the freeze time.
                FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex].UnfreezeElement(AppConfig.Troubles.TroubleUnfreezeAnimTime);
                ScheduleUpdate(EffectAnimTime);
            }
            else
            {
                ScheduleUpdate(0);
            }
        }
        #endregion

        #region Private Methods

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            this.FinishCommand(true);
        }

        private bool IsPlayerNotBlokingByThisFreesing()
        {
            // Crouser games skip the neighbour test and accept the freeze.
            if (Model.GameType == Domain.GameType.Crouser)
            {
                return true;
            }
            // The neighbours of the empty cell can include null entries, which are skipped.
            var neibors = FieldController.Instance.GetAllNeigboardElements(Controller.GameController.FingerNavigator.EmptyElementPos);
            foreach (var el in neibors)
            {
                if (el != null)
                {
                    // The target element is excluded because it is the one being frozen, and one
                    // other movable neighbour is enough. Example: if the neighbours are the target
                    // and an element that cannot move, the result is false and no freeze happens.
                    if (el.CanMoveElement && el != FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
