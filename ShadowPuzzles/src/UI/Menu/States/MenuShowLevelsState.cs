/*
 * Shows the level list for the game type chosen in MenuReadyState and opens the matching editor
 * scene when a level is picked. OnStart numbers each level view by its position in the list and
 * subscribes to its ClickedLevel event. The click handler stores the level number in AppModel and
 * loads the editor scene for CurrentGameType. Back returns to MenuReadyState.
 */
using System;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using UnityEngine;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.EditorMozaik;
using ShadowPuzzles.UI.EditorPipe;
using ShadowPuzzles.UI.Menu.Components;

namespace ShadowPuzzles.UI.Menu.States
{
    internal sealed class MenuShowLevelsState:MenuState
    {
        #region Constructor
        public MenuShowLevelsState()
        {
        }

        #endregion

        #region Protected Methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            View.ScrollContent.gameObject.SetActive(true);

            foreach (var menuLevelView in View.LstOfButtonLevels)
            {
                
                // LevelNumber is the zero-based list position, so the third view gets 2; that
                // value later becomes AppModel.LevelNumberInLocation.
                menuLevelView.LevelNumber = View.LstOfButtonLevels.IndexOf(menuLevelView);
                menuLevelView.ClickedLevel += OnClickedLevel;
                
            }

            View.BtnBack.gameObject.SetActive(true);
            View.BtnBack.onClick.AddListener(() => Controller.StateMachine.ApplyState<MenuReadyState>());

        }
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.LstOfButtonLevels.ForEach(item =>
            {
                item.ClickedLevel -= OnClickedLevel;
            });
            // The back listener is a lambda with no stored reference, so it can only be removed by
            // clearing all listeners.
            View.BtnBack.onClick.RemoveAllListeners();
        }

        private void OnClickedLevel(int levelNumber)
        {
            
            AppModel.Instance.LevelNumberInLocation = levelNumber;

            // A game type other than these three still sets the level number but loads no scene.
            if (AppModel.Instance.CurrentGameType == GameType.Crouser)
            {
                Controller.LoadScene<EditorCrouseSceneController>();    
            }    
            else if(AppModel.Instance.CurrentGameType == GameType.Pipe)
            {
                Controller.LoadScene<EditorPipeSceneController>();    
            }

            else if(AppModel.Instance.CurrentGameType == GameType.Mozaik)
            {
                Controller.LoadScene<EditorMozaikSceneController>();    
            }




        }

        #endregion
    }
}
