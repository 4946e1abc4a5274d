/*
 * Entry point of the menu scene. It exposes the view and the options button to the menu states and
 * starts the state machine in MenuInitializeState.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Menu.States;
using UnityEngine;
namespace ShadowPuzzles.UI.Menu
{
    [UISceneName("Menu")]
    public sealed class MenuSceneController : UIShadowPuzzlesSceneController
    { 
        #region MonoBehaviour

        #region namespace variables
        [SerializeField]
        internal MenuView View;

        [SerializeField]
        internal OptionButtonController Options;
        #endregion

        #endregion

        #region public methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            StateMachine.ApplyState<MenuInitializeState>();
        }
        #endregion
    }
}
