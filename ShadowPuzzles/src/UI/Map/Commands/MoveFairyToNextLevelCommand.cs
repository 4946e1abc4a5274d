/*
 * Map-scene command that moves the fairy to a target position. OnStart switches it to Idle, starts
 * an easeOutBack tween and schedules one update after the delay plus the tween time, which
 * switches the fairy to Point and finishes the command.
 */
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.UI.Map.States;

namespace ShadowPuzzles.UI.Map.Commands
{
    internal sealed class MoveFairyToNextLevelCommand : MapSceneState
    {
        private Parametrs _parametrs;

        public MoveFairyToNextLevelCommand()
        {
        }

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            // args[0] must be a Parametrs; anything else gives null, and the next lines then
            // throw.
            _parametrs = args[0] as Parametrs;

            View.Fairy.ApplyState(animationsyur.EFairyState.Idle, true, 1f);
            View.Fairy.MoveTo(_parametrs.TargetPos, _parametrs.AnimTime, _parametrs.AnimDelay, iTween.EaseType.easeOutBack);

            ScheduleUpdate(_parametrs.AnimTime + _parametrs.AnimDelay, false);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            View.Fairy.ApplyState(animationsyur.EFairyState.Point, true, 1f);
            FinishCommand(true);
        }

        /// <summary>
        /// Immutable arguments, passed as the first OnStart argument.
        /// </summary>
        public class Parametrs
        {
            public readonly float AnimTime;
            public readonly float AnimDelay;
            public readonly Vector3 TargetPos;

            public Parametrs(float animTime, float animDelay, Vector3 targetPos)
            {
                AnimTime = animTime;
                AnimDelay = animDelay;
                TargetPos = targetPos;
            }
        }
    }
}
