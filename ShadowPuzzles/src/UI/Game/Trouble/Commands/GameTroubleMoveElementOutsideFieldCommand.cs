/*
 * Trouble that throws one puzzle element to a target position off the field, plays a sound, and
 * finishes after the move time. It is applied only if no element already occupies the target
 * position. Otherwise, because it has no opposite effect, the base start finishes it at once.
 */
using SyroLio.Extentions;
using SyroLio.Core;

using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.Domain;

using UnityEngine;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Обработчик команды проблемы - выкидывание пазла за поле
    /// </summary>
    public class GameTroubleMoveElementOutsideFieldCommand : GameTroubleWithInfoCommand<TroubleThrowElementFromFieldInfo>
    {
        #region Public Property
        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.TroubleMoveElementTime;
            }
        }

        public override bool IsTroubleCorrect
        {
            get
            {
                return FieldController.Instance.GetElementByPos(TroubleInfo.TargetThrowPosition) == null; //Если в цель не пуста - мы сразу игнорируем команду.
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallsSwaped, false);
            // The element is chosen by index in the field list, and the move duration equals the
            // finish delay below.
            FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetElementIndex].Move(TroubleInfo.TargetThrowPosition, EffectAnimTime);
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
