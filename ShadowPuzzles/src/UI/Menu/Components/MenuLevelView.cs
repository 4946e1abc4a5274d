/*
 * Menu button for one level. Setting LevelNumber fills both labels, and a click is passed on as
 * the ClickedLevel event carrying that number. The click listener is added in OnStart and removed
 * in OnReleaseResources.
 */
using SyroLio.Core;
using SyroLio.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu.Components
{
    internal sealed class MenuLevelView : MGComponent
    {
        #region MonoBehaviour

        #region events

        public event Action<int> ClickedLevel;
        #endregion

        #region namespace variables

        [SerializeField]
        private ExtendedButton _btnLevel;

        [SerializeField]
        private Text _txtLevelNumberInMap;

        #endregion

        #region private variables
        private int _levelNumber;
        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Zero-based index with a private getter, so only this class reads it. Setting 0 shows "1"
        /// on the button. The map label shows the map's own level number for the current game type,
        /// plus one.
        /// </summary>
        public int LevelNumber
        {
            private get
            {
                return _levelNumber;
            }
            set
            {
                _levelNumber = value;
                _txtLevelNumberInMap.text = (AppConfig.Map.GetLevelNumber(LevelNumber, AppModel.Instance.CurrentGameType) + 1).ToString();
                _btnLevel.Label.text = (LevelNumber + 1).ToString();
            }
        }

        #endregion

        protected override void OnStart()
        {
            base.OnStart();
            _btnLevel.onClick.AddListener(OnButtonClick);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnLevel.onClick.RemoveListener(OnButtonClick);
        }

        #region private methods
        private void OnButtonClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            // Passes the zero-based index, not the number shown on the label.
            ActionUtils.SafeInvoke(ClickedLevel, LevelNumber);
        }
        #endregion
    }
}
