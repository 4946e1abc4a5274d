/*
 * Tutorial overlay component whose only job is showing a message: setting ShowingText writes into
 * the serialized Text field.
 */
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Components
{
    public sealed class GameTutorialDarkPageController : MGComponent
    {
        public string ShowingText { set { _txtMessage.text = value; } }

        #region Inspector

        [SerializeField]
        private Text _txtMessage;

        #endregion

    }
}
