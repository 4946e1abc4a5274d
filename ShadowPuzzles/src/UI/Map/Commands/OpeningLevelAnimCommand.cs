/*
 * Map-scene command that starts a level view's unlock animation and finishes after a delay given
 * by the caller.
 */
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Map.States;

namespace ShadowPuzzles.UI.Map.Commands
{
    internal sealed class OpeningLevelAnimCommand : MapSceneState
    {
        public OpeningLevelAnimCommand()
        {
        }

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            MapLevelView view = args[0] as MapLevelView;
            // args[1] must be a boxed float; unboxing a double or int here throws
            // InvalidCastException.
            float delay = (float)args[1];

            view.UnlokLevelAnim();
            ScheduleUpdate(delay, false);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            FinishCommand(true);
        }
    }
}
