/*
 * Acts as the main menu's idle state. It shows the map button and the options object, and keeps
 * the three editor buttons and the save-all button hidden. Each editor-button handler records a
 * game type in AppModel and switches to MenuShowLevelsState, which later reads that type to pick
 * an editor scene. The map button loads the map scene, and Escape quits the application. Listeners
 * added in OnStart are removed by the same method references in OnReleaseResources, so the two
 * lists must stay matched.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Game;
using UnityEngine;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.EditorMozaik;
using ShadowPuzzles.UI.EditorPipe;
using ShadowPuzzles.UI.Map;


namespace ShadowPuzzles.UI.Menu.States
{
    internal sealed class MenuReadyState:MenuState
    {
        #region Constructor

        public MenuReadyState()
        {
            
        }

        #endregion


        #region Protected Methods

        protected override void OnStart(object[] args)
        {
            // base.OnStart runs first because it hides every menu control; the SetActive(true)
            // calls below then re-enable only what this state shows.
            base.OnStart(args);

            View.BtnCrouseEditor.gameObject.SetActive(false);
            View.BtnPipeEditor.gameObject.SetActive(false);
            View.BtnMozaikEditor.gameObject.SetActive(false);
            View.BtnSaveAllLevelToDropbox.gameObject.SetActive(false);
            View.BtnMap.gameObject.SetActive(true);
            Controller.Options.gameObject.SetActive(true);

            View.BtnCrouseEditor.onClick.AddListener(OnCrouseClick);
            View.BtnPipeEditor.onClick.AddListener(OnPipeClick);
            View.BtnMozaikEditor.onClick.AddListener(OnMozaikClick);
            View.BtnSaveAllLevelToDropbox.onClick.AddListener(OnSaveLevelClick);
            View.BtnMap.onClick.AddListener(OnBtnMapClick);

            
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
     
            // Each RemoveListener uses the same method group as its AddListener in OnStart; a
            // listener left out here would still be attached when the state starts again, adding a
            // second subscription.
            View.BtnCrouseEditor.onClick.RemoveListener(OnCrouseClick);
            View.BtnPipeEditor.onClick.RemoveListener(OnPipeClick);
            View.BtnMozaikEditor.onClick.RemoveListener(OnMozaikClick);
            View.BtnSaveAllLevelToDropbox.onClick.RemoveListener(OnSaveLevelClick);
            View.BtnMap.onClick.RemoveListener(OnBtnMapClick);
        }

        #endregion

        #region Event Handlers

        private void OnCrouseClick()
        {
            AppModel.Instance.CurrentGameType = GameType.Crouser;

            // MenuShowLevelsState reads CurrentGameType only when a level is clicked, so the type
            // must be set before this transition.
            Controller.StateMachine.ApplyState<MenuShowLevelsState>();
        }



        private void OnPipeClick()
        {
            AppModel.Instance.CurrentGameType = GameType.Pipe;

            Controller.StateMachine.ApplyState<MenuShowLevelsState>();
        }

        private void OnMozaikClick()
        {

            AppModel.Instance.CurrentGameType = GameType.Mozaik;

            Controller.StateMachine.ApplyState<MenuShowLevelsState>();
        }


        private void OnSaveLevelClick()
        {

            
        }


        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Escape is polled on every frame while this state is active.
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                Application.Quit();
            }
        }

        private void OnBtnMapClick()
        {
            SoundManager.Instance.PlayTapEffect();
            Controller.LoadScene<MapSceneController>();
        }
        #endregion

        
    }
}
