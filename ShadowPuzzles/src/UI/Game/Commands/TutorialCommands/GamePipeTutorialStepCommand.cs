/*
 * Shows the pipe tutorial's hint for the current step and highlights one field piece. OnStart
 * reads the hint from a static table keyed by TutorialStep. GetVisibleElements returns the
 * transform of the element at SolvingStepPos.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.Game.Elements;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Commands.TutorialCommands
{
    /// <summary>
    /// Pipe tutorial: highlights the next piece in the solution, with instructions for steps 1 to 3
    /// only.
    /// </summary>
    internal sealed class GamePipeTutorialStepCommand : GameTutorialStepCommand
    {
        #region Methods

        /// <summary>
        /// A step outside 1..3 throws on lookup in OnStart.
        /// </summary>
        static Dictionary<int, String> _mappingStepToInstructions = null;

        static GamePipeTutorialStepCommand()
        {
            // Filled once by the static constructor and shared by every instance, so the step
            // texts are fixed for the whole run.
            _mappingStepToInstructions = new Dictionary<int, string>();
            _mappingStepToInstructions.Add(1, "The pipe is all broken into pieces. Try to assemble it Tap the part of pipe to move it.");
            _mappingStepToInstructions.Add(2, "Move another one");
            _mappingStepToInstructions.Add(3, "And the last one");
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            SetTutorialText(_mappingStepToInstructions[TutorialStep]);
        }
        #endregion


        protected override List<Transform> GetVisibleElements()
        {
            var resultList = new List<Transform>();
            // The element found at SolvingStepPos is used without a null check, so an empty
            // solving position throws here.
            resultList.Add(FieldController.Instance.GetElementByPos(SolvingStepPos).CachedTransform);
            return resultList;
        }
    }
}
