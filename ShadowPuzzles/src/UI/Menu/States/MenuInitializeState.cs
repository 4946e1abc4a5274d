/*
 * First menu state. It starts the menu music and runs MenuCreateAllLevelViewsCommand, and applies
 * MenuReadyState only once that command finishes.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Menu.Commands;

namespace ShadowPuzzles.UI.Menu.States
{
    internal sealed class MenuInitializeState : MenuState
    {
        #region public methods
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Menu, true);
            Controller.StateMachine.Execute<MenuCreateAllLevelViewsCommand>().AsyncToken.AddResponder(new Responder<StateCommand>(OnLevelCreated));
        }
        #endregion

        #region private methods

        private void OnLevelCreated(StateCommand command)
        {
            Controller.StateMachine.ApplyState<MenuReadyState>();
        }
        #endregion
    }
}
