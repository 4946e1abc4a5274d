/*
 * Base state for the menu scene's state machine. It exposes the scene's MenuView and, on start,
 * hides every menu control and the options object. Each derived state calls this OnStart first and
 * then re-enables only its own controls.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Menu.States;
namespace ShadowPuzzles.UI.Menu.States
{
    public class MenuState : StateWithComponentCommand<MenuSceneController>
    {


        #region Constructors

        public MenuState()
        {
        }

        #endregion


        internal MenuView View
        {
            // Read from the controller on each access, not cached.
            get{return Controller.View;}
        }

        #region Protected Methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
        
            View.ScrollContent.gameObject.SetActive(false);
            View.BtnCrouseEditor.gameObject.SetActive(false);
            View.BtnPipeEditor.gameObject.SetActive(false);
            View.BtnMozaikEditor.gameObject.SetActive(false);
            View.BtnBack.gameObject.SetActive(false);
            View.BtnSaveAsDorvolor.gameObject.SetActive(false);
            View.BtnSaveAsElnevio.gameObject.SetActive(false);
            View.BtnSaveAllLevelToDropbox.gameObject.SetActive(false);
            View.BtnMap.gameObject.SetActive(false);
            Controller.Options.gameObject.SetActive(false);
        }
        #endregion

        
    }
}
