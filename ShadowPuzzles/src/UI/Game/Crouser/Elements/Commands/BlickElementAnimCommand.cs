/*
 * Plays a blink on a ball: the ImgBlick overlay of its CrousePuzzleElementView fades in and back
 * out, and then the command finishes itself.
 */
using SyroLio.Core;
using SyroLio.Extentions;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Commands
{
    public class BlickElementAnimCommand : PuzzleElementState
    {
        #region Consts

        const float kAnimTime = 0.7f;

        #endregion

        #region API methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            gameObject.ValueTo(0f, 1f, iTween.EaseType.easeOutBack, kAnimTime, 0f, OnUpdateItween, null, false);
            // Passes kAnimTime where the first call passes 0, so this fade from 1 to 0 follows the
            // fade in. The update scheduled for 0.7 × 2 = 1.4 s lands once both fades are done.
            gameObject.ValueTo(1f, 0f, iTween.EaseType.easeOutBack, kAnimTime, kAnimTime, OnUpdateItween, null, false);
            ScheduleUpdate(kAnimTime * 2);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            iTween.Stop(gameObject);
            // Forcing alpha to 0 hides the overlay even when the command is released mid-blink.
            OnUpdateItween(0);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // Scheduled for the end of the fade out, so the whole blink is seen.
            FinishCommand(true);
        }

        #endregion

        void OnUpdateItween(float value)
        {
            (View as CrousePuzzleElementView).ImgBlick.color = new UnityEngine.Color(1, 1, 1, value);
        }
    }
}
