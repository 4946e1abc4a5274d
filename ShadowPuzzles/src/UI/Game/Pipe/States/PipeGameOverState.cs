/*
 * Ends a pipe game by running the shared game-over start and then hiding the finger navigator, so
 * it no longer shows over the finished field.
 */
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.Game.States;

namespace ShadowPuzzles.UI.Game.Pipe.States
{
    #region Usings

    #endregion

    internal sealed class PipeGameOverState : GameOverState
    {
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            this.Controller.FingerNavigator.gameObject.SetActive(false);
        }
    }
}
