/*
 * Creates one menu button per level in the location, lays them out on a grid inside the scroll
 * content, and resizes the content to fit. Each new view is added to View.LstOfButtonLevels in
 * level order. It runs as a command: MenuInitializeState waits on its AsyncToken, and
 * FinishCommand at the end of OnStart completes it.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.Menu.Components;
using ShadowPuzzles.UI.Menu.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Menu.Commands
{
    internal sealed class MenuCreateAllLevelViewsCommand : MenuState
    {
        #region private variables
        private const int kItemInLine = 5;

        private const int kDistanceBetweenItemX = 200;

        private const int kDistanceBetweenItemY = 200;

        private const int kOffsetForStartElementY = 200;
        #endregion

        #region public methods
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            for (int index = 0; index < AppConfig.Game.LevelNumberInLocation; index++)
            {               
                MenuLevelView menulevelView = PrefabFactory.CreateInstance<MenuLevelView>();
                menulevelView.CachedTransform.SetParent(View.ScrollContent, false);
                menulevelView.GetComponent<RectTransform>().anchoredPosition = GetPosForElement(index);
                menulevelView.LevelNumber = index;
                View.LstOfButtonLevels.Add(menulevelView);
            }
            // Integer arithmetic, evaluated left to right. For 20 levels: 400 + 200 * 21 / 5 = 400
            // + 840 = 1240.
            float newHeight = kOffsetForStartElementY*2 + kDistanceBetweenItemY * (View.LstOfButtonLevels.Count+1) / kItemInLine;
            View.ScrollContent.sizeDelta = new Vector2(View.ScrollContent.sizeDelta.x, newHeight);
            FinishCommand();
        }
        #endregion
        #region private methods
        /// <summary>
        /// Five columns centred on x = 0: kItemInLine / 2 is 2 in integer division, so columns sit
        /// at -400, -200, 0, 200 and 400. Rows step down 200 at a time, starting at -200. Example:
        /// level 7 is column 2, row 1, giving (0, -400).
        /// </summary>
        private Vector2 GetPosForElement(int levelNumber)
        {
            float x = (levelNumber % kItemInLine -kItemInLine/2) * kDistanceBetweenItemX;
            float y = -(kOffsetForStartElementY + (levelNumber / kItemInLine) * kDistanceBetweenItemY);
            return new Vector2(x, y);
        }
        #endregion
    }
}
