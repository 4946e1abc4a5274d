/*
 * Runs one step of the mosaic tutorial. Step 1 points at the button that shows the full image and
 * at the full image itself, and closes the tutorial when that button is clicked. Later steps show
 * a fixed hint and highlight the field element at the current solving position. The hint texts
 * live in a static map that the static constructor fills once.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.Game.Components;
using ShadowPuzzles.UI.Game.Elements;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Commands.TutorialCommands
{
    [Singletone]
    internal sealed class GameMozaikTutorialCommand : GameTutorialStepCommand
    {
        #region Fields

        private const string kTextPressFullImageBtn = "The image is mixed up. Tap to see the full image";
        static Dictionary<int, string> _mappingStepToDescription = null;

        bool _isNeedTapDetect = false;

        #endregion

        #region Methods

        static GameMozaikTutorialCommand()
        {
            _mappingStepToDescription = new Dictionary<int, string>();
            // Keys are tutorial step numbers. OnStart reads this map only for steps other than 1,
            // so any step outside 2 to 5 throws KeyNotFoundException there.
            _mappingStepToDescription.Add(1, "Try to assemble the full image now! Tap to move the piece");
            _mappingStepToDescription.Add(2, "Tap to move");
            _mappingStepToDescription.Add(3, "One more");
            _mappingStepToDescription.Add(4, "Move another one");
            _mappingStepToDescription.Add(5, "And the last one");
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            string text = String.Empty;
            if (TutorialStep == 1)
            {
                text = kTextPressFullImageBtn;
                View.BtnShowMozaik.onClick.AddListener(OnShowMozaikClick);
            }
            else
            {
                text = _mappingStepToDescription[TutorialStep];
            }
            SetTutorialText(text);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Clears every listener on the button, including any added by other code, not only
            // OnShowMozaikClick.
            View.BtnShowMozaik.onClick.RemoveAllListeners();
        }

        #endregion

        protected override List<Transform> GetVisibleElements()
        {
            var resultList = new List<Transform>();
            if (TutorialStep == 1)
            { 
                resultList.Add(View.BtnShowMozaik.transform);
                resultList.Add(View.MozaikFullImage.transform);
            }
            else
            {
                resultList.Add(FieldController.Instance.GetElementByPos(SolvingStepPos).CachedTransform);
            }
            return resultList;
        }

        private void OnShowMozaikClick()
        {
            CloseTutorial();
        }
    }
}
