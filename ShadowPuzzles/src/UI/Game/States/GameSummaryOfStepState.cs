/*
 * Base state that runs after each player step. It asks the trouble controller to process troubles,
 * and when that work reports completion it decides whether the level is won, lost or continues. A
 * win found before troubles are checked goes straight to the game-over state. Otherwise the
 * completion handler checks for a win, then for zero steps left (offering extra steps through a
 * pop-up), then sets the fairy and shadow animations and returns to the ready state. Subclasses
 * supply the win, soon-win and soon-lose tests, and the first start argument decides whether the
 * characters react to a step.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using SyroLio.Core;
using SyroLio.Extentions;
using SyroLio.UI;
using SyroLio.Utils;

using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Commands;
using ShadowPuzzles.UI.Game.Commands.TutorialCommands;
using ShadowPuzzles.UI.Game.Crouser.States;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.PopUps;

using UnityEngine;

namespace ShadowPuzzles.UI.Game.States
{
    internal abstract class GameSummaryOfStepState : GameState
    {
        /// <summary>
        /// Lose reactions wait until more than this many steps are used: with StartStepLeft 20 they
        /// can show only once StepsLeft is below 16.
        /// </summary>
        private const int kMinShiftFromEndStepToDetectPlayerLose = 4;

        /// <summary>
        /// Threshold for IsSpeakChance: a character's speak check passes when its draw is below
        /// 0.5.
        /// </summary>
        private const float kUnitChanceToSpeak = 0.5f;

        /// <summary>
        /// Copied from the first start argument in OnStart; only when it is true does a plain
        /// mid-level step lead to ShowUnitsReaction.
        /// </summary>
        private bool _isNeedChangeAnim;

        private bool IsAutoresolvingMode
        {
            get
            {
                // Reads the state machine controller's arguments, not the ones passed to OnStart.
                // A missing first argument means false, and a first argument that is not a bool
                // throws on the cast.
                return this.Controller.Args.Length > 0 && (bool) this.Controller.Args[0];
            }
        }

        private bool IsSpeakChance { get {
            // Draws again on every read, so the fairy and shadow checks in ShowUnitsReaction are
            // independent of each other.
            return MathUtil.random(0.0f, 1.0f) < kUnitChanceToSpeak;
        } }

        protected GameSummaryOfStepState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Same rule as IsAutoresolvingMode: with no arguments the flag is false.
            _isNeedChangeAnim = args.Length > 0 && (bool)args[0];
            // Subscribed before any check so that completion of CheckTroubles reaches
            // OnTroublesCompleted. It is removed only in OnReleaseResources, including when the
            // early win path below returns.
            View.TroubleController.WorkWithTroublesCompleted += OnTroublesCompleted;
            // A win that already holds skips trouble processing entirely.
            if (CheckPlayerWin())
            {
                MonoLog.Log(MonoLogChannel.Test, "Player win");
                Controller.StateMachine.ApplyState(Strategy.GameOverState, GameOverState.GameOverReason.Win);
                return;
            }

            View.TroubleController.CheckTroubles();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Unsubscribes so a later trouble run does not call back into a released state.
            View.TroubleController.WorkWithTroublesCompleted -= OnTroublesCompleted;
        }

        private bool CheckPlayerLose()
        {
            // Loss means exactly zero steps remain.
            return Model.StepsLeft == 0;
        }

        private void OnTroublesCompleted()
        {
            // Troubles may have changed the field, so the win test is repeated before the loss
            // test.
            if (CheckPlayerWin())
            {
                Controller.StateMachine.ApplyState(this.Strategy.GameOverState, GameOverState.GameOverReason.Win);
                return;
            }

            if (CheckPlayerLose())
            {
                // The pop-up decides the next state itself, so the ready-state transition below is
                // skipped.
                ShowSaveMePopUp();
                return;
            }

            // Steps left equal to the starting count means no step has been spent, so both
            // characters go idle without reacting.
            if (Model.StepsLeft == Model.StartStepLeft)
            {
                Controller.Demon.ApplyState(animationsyur.EShadowState.Idle, false, 1);
                Controller.Fairy.ApplyState(animationsyur.EFairyState.Idle, false, 1);
            }
            else if (IsAutoresolvingMode)
            {
                Controller.Demon.ApplyState(animationsyur.EShadowState.Idle, false, 1);
                Controller.Fairy.ApplyState(animationsyur.EFairyState.Happy, false, 1);
            }
            else if(_isNeedChangeAnim)
            {
                ShowUnitsReaction();
            }

            // Reached in every case that is neither a win nor a loss, after any animation change
            // above.
            this.Controller.StateMachine.ApplyState(this.Strategy.ReadyState);
        }

        /// <summary>
        /// Moves straight to the ready state of the current game strategy.
        /// </summary>
        protected void EndDetectPlayerState(bool soonWin)
        {           
            this.Controller.StateMachine.ApplyState(this.Strategy.ReadyState);
        }

        #region Private Methods So For C# Only

        private void ShowSaveMePopUp()
        {
            // The pop-up gets the model. Its Closed handler unboxes Result as a bool, so Result
            // must hold a bool or the cast throws.
            var currentPopUp = UIManager.OpenPopUp<BuyAditionalStepsPopUpController>(Model);
            currentPopUp.Closed += (popUp) =>
            {
                // True continues play from the ready state; false ends the level as a loss.
                if ((bool)popUp.Result)
                {
                    Controller.StateMachine.ApplyState(Strategy.ReadyState);
                }
                else
                {
                    Controller.StateMachine.ApplyState(Strategy.GameOverState, GameOverState.GameOverReason.Lose);
                }
            };
        }

        private void ShowUnitsReaction()
        {
            // Soon-win is tested first, so when soon-win and soon-lose both hold, the happy fairy
            // and angry shadow reaction is shown.
            if (IsPlayerSoonWin())
            {
                // Each character speaks only when its chance draw passes and its per-level speak
                // count is below the configured maximum; each speak raises that count by one.
                var isFairySpeak = IsSpeakChance && Model.FairySpeakCount < AppConfig.Game.UnitMaxSpeakNumberInLevel;
                var isDemonSpeak = IsSpeakChance && Model.ShadowSpeakCount < AppConfig.Game.UnitMaxSpeakNumberInLevel;
                if (isFairySpeak)
                {
                    Model.FairySpeakCount++;
                }
                if (isDemonSpeak)
                {
                    Model.ShadowSpeakCount++;
                }
                Controller.Fairy.ApplyState(animationsyur.EFairyState.Happy, isFairySpeak, 1);
                Controller.Demon.ApplyState(animationsyur.EShadowState.Angry, isDemonSpeak, 1);
            }
            else
            if (Model.StepsLeft < this.Model.StartStepLeft - kMinShiftFromEndStepToDetectPlayerLose && IsPlayerSoonLose())
            {
                // This branch needs more than kMinShiftFromEndStepToDetectPlayerLose steps spent
                // and a soon-lose result; the speaking rule matches the soon-win branch.
                var isFairySpeak = IsSpeakChance && Model.FairySpeakCount < AppConfig.Game.UnitMaxSpeakNumberInLevel;
                var isDemonSpeak = IsSpeakChance && Model.ShadowSpeakCount < AppConfig.Game.UnitMaxSpeakNumberInLevel;
                if (isFairySpeak)
                {
                    Model.FairySpeakCount++;
                }
                if (isDemonSpeak)
                {
                    Model.ShadowSpeakCount++;
                }
                Controller.Fairy.ApplyState(animationsyur.EFairyState.Sad, isFairySpeak, 1);
                Controller.Demon.ApplyState(animationsyur.EShadowState.Happy, isDemonSpeak, 1);
            }
            else
            {
                // Neither condition holds, so both characters go idle. True is passed in the slot
                // that the other branches fill with their speak decision.
                Controller.Demon.ApplyState(animationsyur.EShadowState.Idle, true, 1);
                Controller.Fairy.ApplyState(animationsyur.EFairyState.Idle, true, 1);
            }
        }
        /// <summary>
        /// Lists the elements that are not on a winning spot. Element i counts as placed if it sits
        /// on winner position i, or on another winner position whose intended element has the same
        /// Type, so identical pieces are interchangeable. Example: two type A elements swapped
        /// between their winner positions P0 and P1 both count as placed. The loop uses the level
        /// model's element count and indexes the field controller's element list with the same i,
        /// so both lists must line up by index.
        /// </summary>
        protected List<PuzzleElementController> GetElementsInNoneFinalPos()
        {
            var res = new List<PuzzleElementController>();
            for (var i = 0; i < Model.CurrentLevel.LstPuzzleElements.Count; i++)
            {
                var element = FieldController.Instance.LstPuzzlesElements[i];
                if (element.Model.Position != Model.CurrentLevel.LstPuzzleWinnerPos[i])
                {
                    var isOnEquivalentWinnerPos = false;
                    if (Model.CurrentLevel.LstPuzzleWinnerPos.Contains(element.Model.Position))
                    {
                        // IndexOf returns the first match, so if a position appears twice in the
                        // winner list only its first index is compared.
                        var winnerPosIndex = Model.CurrentLevel.LstPuzzleWinnerPos.IndexOf(element.Model.Position);
                        isOnEquivalentWinnerPos = FieldController.Instance.LstPuzzlesElements[winnerPosIndex].Type == element.Type;
                    }
                    if (!isOnEquivalentWinnerPos)
                    {
                        res.Add(element);
                    }
                }
            }
            return res;
        }
        #endregion

        /// <summary>
        /// Checked both on start and after troubles; true leads to the win game-over state.
        /// </summary>
        protected abstract bool CheckPlayerWin();
        /// <summary>
        /// Consulted only after more than kMinShiftFromEndStepToDetectPlayerLose steps have been
        /// spent, and only when soon-win is false.
        /// </summary>
        protected abstract bool IsPlayerSoonLose();
        /// <summary>
        /// Checked before soon-lose; true makes the fairy happy and the shadow angry.
        /// </summary>
        protected abstract bool IsPlayerSoonWin();
    }
}
