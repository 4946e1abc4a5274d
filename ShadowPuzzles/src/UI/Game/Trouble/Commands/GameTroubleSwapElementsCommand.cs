/*
 * Swaps the two puzzle elements at FirstElementIndex and SecondElementIndex from its TroubleInfo.
 * IsTroubleCorrect rejects the swap when either element is outside the field. StartMakeTrouble
 * plays the swap sound and moves each element onto the other's old position over
 * TroubleMoveElementTime. The scheduled update, run after that same time, finishes the command.
 * IsHasOppositeEffect returns false, so the swap is permanent and has nothing to undo.
 */
using SyroLio.Extentions;
using SyroLio.Core;

using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.Domain;

using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.Elements;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Обработчик команды проблемы - свап элементов
    /// </summary>
    public sealed class GameTroubleSwapElementsCommand : GameTroubleWithInfoCommand<TroubleSwapElementInfo>
    {
        #region Public Property

        /// <summary>
        /// Returning false keeps the swap permanent, and StepForOppositeEffect stays at the base
        /// value of 0.
        /// </summary>
        public override bool IsHasOppositeEffect
        {
            get
            {
                return false;
            }
        }

        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.TroubleMoveElementTime;
            }
        }

        /// <summary>
        /// Elements already thrown outside the field are never swapped.
        /// </summary>
        public override bool IsTroubleCorrect
        {
            get
            {
                // The two checks are joined with &&, so one element at OutsidePos is enough to
                // reject the whole swap.
                return FieldController.Instance.LstPuzzlesElements[TroubleInfo.FirstElementIndex].Model.Position != PositionInField.OutsidePos
                    && FieldController.Instance.LstPuzzlesElements[TroubleInfo.SecondElementIndex].Model.Position != PositionInField.OutsidePos;
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            // The sound starts when the animation begins, before any position is read.
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallsSwaped, false);
            // Positions are captured before either Move so the swap does not read an updated
            // position.
            var previousSecondPosition = FieldController.Instance.LstPuzzlesElements[TroubleInfo.SecondElementIndex].Model.Position;
            var previousFirstPosition = FieldController.Instance.LstPuzzlesElements[TroubleInfo.FirstElementIndex].Model.Position;

            FieldController.Instance.LstPuzzlesElements[TroubleInfo.FirstElementIndex].Move(previousSecondPosition, EffectAnimTime);
            FieldController.Instance.LstPuzzlesElements[TroubleInfo.SecondElementIndex].Move(previousFirstPosition, EffectAnimTime);

            // The delay equals the move time, so the command ends only once both moves have had
            // time to finish.
            ScheduleUpdate(EffectAnimTime);
        }
        #endregion

        #region Private Methods
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            this.FinishCommand(true);
        }
        #endregion
    }
}
