/*
 * Runs the trouble phase of each game step, one action per call to CheckTroublesStates. A pending
 * undo that is due runs first. After that, the next trouble in the level list runs, with a
 * one-time info pop-up shown before a trouble type the player has not yet seen. When nothing is
 * due, WorkWithTroublesCompleted is raised. Every action ends by calling CheckTroublesStates
 * again: the undo responder, the scheduled update after the animations, or the pop-up closing.
 * Because of that chain, several actions due in one step run one after another. On game finish,
 * pending undo commands get the result and the state finishes.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Trouble.Commands;
using ShadowPuzzles.UI.PopUps;

namespace ShadowPuzzles.UI.Game.Trouble.States
{
	internal sealed class GameCheckTroublesState : GameTroubleState
	{
		/// <summary>
		/// Extra seconds of wait added after the shadow action and effect animations, before the
		/// next check.
		/// </summary>
		private const float kAfterTroublePause = 0.2f;
		/// <summary>
		/// Maps each trouble type to the command class that StateMachine.Execute builds;
		/// MakeTrouble fails with KeyNotFoundException for a type not added here.
		/// </summary>
		private static Dictionary<TroubleType, Type> _mappingTroubleTypeToTroubleCommand;

		/// <summary>
		/// Commands whose undo is still pending; each one leaves the list at the step equal to its
		/// StepForOppositeEffect.
		/// </summary>
		private List<GameTroubleCommand> _oppositeTroubles;

		public GameCheckTroublesState()
		{
		}

		static GameCheckTroublesState()
		{
			_mappingTroubleTypeToTroubleCommand = new Dictionary<TroubleType, Type>();

			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Freeze_Elements, typeof(GameTroubleFreeezeElementCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Swap_Elements, typeof(GameTroubleSwapElementsCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Move_Element_Outside_Field, typeof(GameTroubleMoveElementOutsideFieldCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Blow_Shadow, typeof(GameTroubleBlowShadowCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Change_Crouser_Type, typeof(GameTroubleChangeCrouseTypeCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Change_Crouser_Rotate_Power_To_180, typeof(GameTroubleChangeCrouserRotatePowerCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Change_Crouser_Rotate_Side, typeof(GameTroubleChangeCrouserRotateWiseCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Change_Position_Of_Pipe_End, typeof(GameTroubleChangePositionOfPipeEndCommand));
			_mappingTroubleTypeToTroubleCommand.Add(TroubleType.Change_Empty_Element, typeof(GameTroubleChangeEmptyElementTypeCommand));
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			// A new list on each start, so no command from an earlier run stays pending.
			_oppositeTroubles = new List<GameTroubleCommand>();

			Controller.StartStepForTrouble += OnNewStepForTroubleStart;
			Controller.GameController.GameFinished += OnGameFinished;
		}

		/// <summary>
		/// Both handlers are unsubscribed, so a released state gets no more step or game-finish
		/// events.
		/// </summary>
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			Controller.StartStepForTrouble -= OnNewStepForTroubleStart;
			Controller.GameController.GameFinished -= OnGameFinished;
		}

		/// <summary>
		/// Runs when an undo finishes; the check only continues while the state is running.
		/// </summary>
		private void OnOppositeTroubleMaked(StateCommand command)
		{
			if (IsRunning == true)
			{
				CheckTroublesStates();
			}
		}

		private void OnNewStepForTroubleStart()
		{
			CheckTroublesStates();
		}

		/// <summary>
		/// Example: an undo and a trouble both due at step 5. The first call runs the undo, and its
		/// responder calls back here, which then makes the trouble.
		/// </summary>
		private void CheckTroublesStates()
		{
			foreach (var trouble in _oppositeTroubles)
			{
				if (trouble.StepForOppositeEffect == Model.CurrentStep)
				{
					// Returning right after Remove means the loop never moves on over the changed
					// list.
					_oppositeTroubles.Remove(trouble);
					// The responder is added before MakeOppositeEffect, so the end of the undo is
					// caught.
					trouble.AsyncToken.AddResponder(new Responder<StateCommand>(OnOppositeTroubleMaked));
					trouble.MakeOppositeEffect();
					return;
				}
			}

			if (IsNeedMakeTrouble() == true)
			{
				if (IsNeedShowTroubleInfoPopUp() == true)
				{
					ShowTroubleInfoPopUp();
				}
				else
				{
					MakeTrouble();
				}
			}
			else
			{
				ActionUtils.SafeInvoke(Controller.WorkWithTroublesCompleted);
			}
		}

		private bool IsNeedMakeTrouble()
		{
			// Only the first entry is checked, so several troubles for one step are taken in list
			// order, one per call.
			return Model.CurrentLevel.LstTroubles.Count != 0 && Model.CurrentLevel.LstTroubles[0].StepForAction == Model.CurrentStep;
		}

		private bool IsNeedShowTroubleInfoPopUp()
		{
			return Model.Player.Statistic.ShowedTutorialTroubles.Contains(Model.CurrentLevel.LstTroubles[0].Type) == false;
		}

		private void MakeTrouble()
		{
			var info = Model.CurrentLevel.LstTroubles[0];
			// The entry is removed before the command runs, so the next check sees the following
			// entry.
			Model.CurrentLevel.LstTroubles.RemoveAt(0);

			var trouble = Controller.StateMachine.Execute(_mappingTroubleTypeToTroubleCommand[info.Type], info) as GameTroubleCommand;
			trouble.TroubleStarted += OnTroubleStarting;
		}

		/// <summary>
		/// A valid trouble waits for its animations. With TimeOfShadowActionAnim 1 and
		/// EffectAnimTime 0.5, the next check runs after 1.7 s. An invalid one is checked again at
		/// once.
		/// </summary>
		private void OnTroubleStarting(GameTroubleCommand troubleCommand)
		{
			// Unsubscribing first means each command reaches this handler only once.
			troubleCommand.TroubleStarted -= OnTroubleStarting;

			if (troubleCommand.IsTroubleCorrect == true)
			{
				if (troubleCommand.IsHasOppositeEffect == true)
				{
					_oppositeTroubles.Add(troubleCommand);
				}

                ScheduleUpdate(AppConfig.Game.TimeOfShadowActionAnim + troubleCommand.EffectAnimTime + kAfterTroublePause, false);
			}
			else
			{
				// One with an undo step is kept all the same: the command waits for that undo to end.
				if (troubleCommand.IsHasOppositeEffect == true)
				{
					_oppositeTroubles.Add(troubleCommand);
				}
				CheckTroublesStates();
			}
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			CheckTroublesStates();
		}

		private void OnGameFinished(bool isWin)
		{
			// Pending undo commands are told the outcome before the state finishes itself.
			_oppositeTroubles.ForEach((trouble) => {
				trouble.OnGameOver(isWin);
			});

			FinishCommand(true);
		}

		/// <summary>
		/// The type is stored as shown before the pop-up opens. The check after closing finds the
		/// same trouble still first, now skips the pop-up and makes it.
		/// </summary>
		private void ShowTroubleInfoPopUp()
		{
			var type = Model.CurrentLevel.LstTroubles[0].Type;
			Model.Player.Statistic.ShowedTutorialTroubles.Add(type);
			var message = AppConfig.Tutorial.GetTroubleDescription(type);
			UIManager.OpenPopUp<MessagePopUpController>(message).Closed += popUp => {
				CheckTroublesStates();
			};
		}
	}
}
