/*
 * Runs one tutorial step of the cursor puzzle. It highlights the balls at the current solving
 * position. While the step is open, the cursor may only rotate when it sits on that position and
 * may only move when it is anywhere else. On the first step it also snaps the cursor onto the
 * first solution position. The position handler is hooked up in OnStart, run once for the starting
 * position, and unhooked in OnReleaseResources.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Components;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Commands.TutorialCommands
{
    internal sealed class GameCrouserTutorialStepCommand : GameTutorialStepCommand
    {
        #region Methods

        const string kTextForFirstStep = "Tap to rotate the balls to match the same color in a line";
        const string kTextForNeedMove = "Drag the cursor to the other balls to rotate";
        const string kTextForNeedRotate = "Tap to rotate";

        protected override void OnStart(object[] args)
        {
            // The base call raises Model.TutorialStep and already calls GetVisibleElements, so the
            // step checked below is the new one.
            base.OnStart(args);            

            if (TutorialStep == 1)
            {
                Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = Model.CurrentLevel.LstSolutionSteps[0];
                // Setting the model anchor alone does not move the drawn cursor, so the view is
                // placed at the midpoint that GetTargetPos derives from the new anchor.
                Controller.CrouseNavigator.View.CachedTransform.position = Controller.CrouseNavigator.GetTargetPos();
            }
                
            Controller.CrouseNavigator.CrouserPositionChanged += OnCrouseNavigatorChangePos;
            OnCrouseNavigatorChangePos(Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            Controller.CrouseNavigator.CrouserPositionChanged -= OnCrouseNavigatorChangePos;
        }

        #endregion

        protected override List<Transform> GetVisibleElements()
        {         
            var resultList = new List<Transform>();
            var tmpPos = Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor;
            // The anchor is swapped to the solving position only for the GetTargetElements call
            // and then restored, so the highlighted balls belong to the solution while the cursor
            // stays where it is.
            Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = SolvingStepPos;
            var targetElements = Controller.CrouseNavigator.Strategy.GetTargetElements();
            Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = tmpPos;
            targetElements.ForEach(element=> resultList.Add(element.CachedTransform));
            return resultList;
        }

        private void OnCrouseNavigatorChangePos(PositionInField position)
        {
            bool isOnSolvingPos = position == SolvingStepPos;
            Controller.CrouseNavigator.Model.CanRotate = isOnSolvingPos;
            Controller.CrouseNavigator.Model.CanMove = !isOnSolvingPos;
            if(TutorialStep == 1)
                SetTutorialText(kTextForFirstStep);
            else
                SetTutorialText(isOnSolvingPos ? kTextForNeedRotate : kTextForNeedMove);
        }
    }
}
