/*
 * Trouble that makes one puzzle element move into the empty cell. It runs the mosaic move command
 * on the state machine with that element's position, then finishes once the move animation time
 * has passed. It has no opposite effect and keeps the default correctness check.
 */
using ShadowPuzzles.Domain.Troubles;
using SyroLio.Extentions;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Crouser.Commands;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Commands;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Обработчик команды проблемы - измение типа пустого элемента
    /// </summary>
    internal sealed class GameTroubleChangeEmptyElementTypeCommand : GameTroubleWithInfoCommand<TroubleChangeEmptyElementTypeInfo>
    {
        #region Public Property
        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.AnimationTiming.PuzzleMovingAnimTime;
            }
        }
        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            // TargetIndex selects the element from the field controller's element list, and that
            // element's current position becomes the argument to the move command.
            Controller.StateMachine.Execute<Mozaik.Commands.MovePuzzleToEmptyElementCommand>(
                    FieldController.Instance.LstPuzzlesElements[TroubleInfo.TargetIndex].Model.Position);
            // Finishing waits for the puzzle moving animation time so the move can play out first.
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
