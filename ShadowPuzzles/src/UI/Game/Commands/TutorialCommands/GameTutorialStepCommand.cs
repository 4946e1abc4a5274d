/*
 * Base class for tutorial steps: it dims the game with a dark page and lifts onto that page the
 * elements a step wants shown, plus the cursor. On start it advances Model.TutorialStep, creates
 * the page under View.TrnsTutorialElement, asks the subclass for its elements through
 * GetVisibleElements and reparents them. When either navigator starts changing puzzle positions,
 * or a subclass calls CloseTutorial, the lifted elements go back under View.TrnsfPuzzleElements
 * and the page is destroyed. SetTutorialText needs the page that OnStart creates.
 */
using System;
using SyroLio.Core;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using UnityEngine;
using ShadowPuzzles.UI.Game.Components;
using SyroLio.UI;

namespace ShadowPuzzles.UI.Game.Commands.TutorialCommands
{
    internal abstract class GameTutorialStepCommand : GameCommand
    {
        #region Properties

        /// <summary>
        /// Solution position for Model.CurrentStep, or a default PositionInField once the step
        /// index has run past the end of LstSolutionSteps.
        /// </summary>
        protected PositionInField SolvingStepPos => Model.CurrentLevel.LstSolutionSteps.Count > Model.CurrentStep ?
                                            Model.CurrentLevel.LstSolutionSteps[Model.CurrentStep] : new PositionInField();
        protected int TutorialStep => Model.TutorialStep;

        #endregion

        #region Fields

        GameTutorialDarkPageController _tutorialController = null;
        List<Transform> _targetElements;

        #endregion

        #region API methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            ++Model.TutorialStep;
            Model.SetChanged();
            _tutorialController = PrefabFactory.CreateInstance<GameTutorialDarkPageController>();
            _tutorialController.CachedTransform.SetParent(View.TrnsTutorialElement, false);
            _targetElements = GetVisibleElements();
            _targetElements.ForEach(element =>
            {
                if(element != null)
                    ActivatePuzzleElement(element.transform);
            });
            ActivatePuzzleElement(Controller.CrouseNavigator.CachedTransform);
            Controller.FingerNavigator.StartChangeOfPuzzlePosition += OnStartingChangeOfPuzzlePosition;
            Controller.CrouseNavigator.StartChangeOfPuzzlePosition += OnStartingChangeOfPuzzlePosition;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            Controller.FingerNavigator.StartChangeOfPuzzlePosition -= OnStartingChangeOfPuzzlePosition;
            Controller.CrouseNavigator.StartChangeOfPuzzlePosition -= OnStartingChangeOfPuzzlePosition;
        }

        #endregion

        #region Methods

        protected void SetTutorialText(string text)
        {
            _tutorialController.ShowingText = text;
        }

        protected abstract List<Transform> GetVisibleElements();

        private void ActivatePuzzleElement(Transform element)
        {
            // worldPositionStays is true, so the element keeps its place on screen while it moves
            // under the page.
            element.SetParent(_tutorialController.CachedTransform, true);
        }

        private void ReturnPuzzleElementParent(Transform element)
        {
            element.SetParent(View.TrnsfPuzzleElements, true);
        }

        private void OnStartingChangeOfPuzzlePosition()
        {
            _targetElements.ForEach(element =>
            {
                if (element != null)
                    ReturnPuzzleElementParent(element.transform);
            });

            ReturnPuzzleElementParent(Controller.CrouseNavigator.CachedTransform);
            // Destroy only takes effect at the end of the frame, so the page is deactivated first
            // to make it vanish at once.
            _tutorialController.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(_tutorialController.gameObject);
        }

        protected void CloseTutorial()
        {
            OnStartingChangeOfPuzzlePosition();
        }

        #endregion
    }
}
