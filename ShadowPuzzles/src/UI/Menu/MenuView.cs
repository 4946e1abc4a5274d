/*
 * Holds the menu scene's serialized references for the menu states and commands to use: buttons,
 * the level scroll content and a status text.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.Menu.Components;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu
{
    internal sealed class MenuView : MGComponent
    {
        #region MonoBehaviour

        #region namespace variables

        [SerializeField]
        internal Button BtnCrouseEditor;

        [SerializeField]
        internal Button BtnPipeEditor;

        [SerializeField]
        internal Button BtnMozaikEditor;

        [SerializeField]
        internal Button BtnBack;

        [SerializeField]
        internal Button BtnSaveAllLevelToDropbox;

        [SerializeField]
        internal Button BtnSaveAsDorvolor;

        [SerializeField]
        internal Button BtnSaveAsElnevio;

        [SerializeField]
        internal Button BtnMap;

        /// <summary>
        /// Parent for the level buttons. MenuCreateAllLevelViewsCommand sets its height to fit
        /// them.
        /// </summary>
        [SerializeField]
        internal RectTransform ScrollContent;

        [SerializeField]
        internal Text TxtState;

        #endregion

        #region private variables

        /// <summary>
        /// MenuCreateAllLevelViewsCommand fills this list in level order, so index i holds the view
        /// for level i.
        /// </summary>
        internal readonly List<MenuLevelView> LstOfButtonLevels = new List<MenuLevelView>();

        #endregion

        #endregion
    }
}
