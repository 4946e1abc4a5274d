/*
 * Base class for the map scene's states, giving them short access to the controller's view, map
 * scroll and model, plus level checks the states share.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Map.Components;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.Map.States
{
    internal abstract class MapSceneState : StateWithComponentCommand<MapSceneController>
    {
        public MapView View 
        { 
            get 
            { 
                return Controller.View; 
            }
        }

        public MapScrollController MapScroll
        {
            get
            {
                return Controller.MapScroll;
            }
        }

        public AppModel Model
        {
            get
            {
                return Controller.Model;
            }
        }

        #region protected methods

        /// <summary>
        /// True while the level's score is 0; any positive score makes it false.
        /// </summary>
        protected bool IsLastOpenLevel(int levelIndex)
        {
            return Model.Player.Statistic.Levels[levelIndex].Score == 0;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Compares the level that unlocks the costume with the last unlocked level. With an unlock
        /// level of 5, a last unlocked level of 5 makes it open and 4 does not.
        /// </summary>
        private bool IsFairySkinOpen(FairyCostume fairy)
        {
            return AppConfig.Map.GetLevelForUnlockFairy(fairy) <= AppModel.Instance.LastUnlockedLevel;
        }
        #endregion
    }
}
