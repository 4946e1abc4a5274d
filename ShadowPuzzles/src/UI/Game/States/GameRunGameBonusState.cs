/*
 * Applies one game bonus: the bonus type in args[0] picks a command type from a fixed table, the
 * command runs, and its success or failure returns the state machine to the summary state. A
 * successful typical bonus uses up one of the player's stored bonuses. A type missing from the
 * table goes straight to the failure path.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.Game.Commands;
using ShadowPuzzles.UI.Game.Commands.BonusCommands;

using ShadowPuzzles.Domain;


namespace ShadowPuzzles.UI.Game.States
{
    internal sealed class GameRunGameBonusState : GameState
    {
        private static Dictionary<Domain.GameBonuses.GameBonusType, Type> _mappingBonusCommandByBonusType;

        private GameBonusType _currentBonus;

        static GameRunGameBonusState()
        {
            _mappingBonusCommandByBonusType = new Dictionary<GameBonusType, Type>();
            _mappingBonusCommandByBonusType.Add(GameBonusType.AditionalSteps, typeof(ApplyAditionalStepsCommand));
            _mappingBonusCommandByBonusType.Add(GameBonusType.ResolveLevel, typeof(ApplyLevelResolvingCommand));
            _mappingBonusCommandByBonusType.Add(GameBonusType.SwapElements, typeof(ApplySwapPuzzleCommand));
            _mappingBonusCommandByBonusType.Add(GameBonusType.SelectCrouseType, typeof(ApplyChangeCrouserCommand));
            _mappingBonusCommandByBonusType.Add(GameBonusType.ShowPicture, typeof(ApplyShowFinalPictureCommand));
        }

        private bool IsTypicalBonus
        {
            // False only for ShowPicture in a Mozaik game, so that use is free; ShowPicture in a
            // Pipe game still costs one.
            get { return _currentBonus != GameBonusType.ShowPicture || Model.GameType != GameType.Mozaik; }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            _currentBonus = (GameBonusType) (int) args[0];

            if (!_mappingBonusCommandByBonusType.ContainsKey(_currentBonus))
            {
                OnBonusFault(null);
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BonusApply, false);
            Controller.StateMachine.Execute(_mappingBonusCommandByBonusType[_currentBonus])
                .AsyncToken.AddResponder(new Responder<StateCommand>(OnBonusAdded, OnBonusFault));
        }

        private void OnBonusAdded(StateCommand command)
        {
            // Responses that arrive after the state has been left are ignored, so no bonus is
            // deducted and no second transition happens.
            if (IsRunning)
            {
                if (IsTypicalBonus)
                {
                    AppModel.Instance.Player.GameBonuses[_currentBonus]--;
                    AppModel.Instance.SetChanged();
                }
                FinishBonusState();
            }
        }

        private void OnBonusFault(StateCommand command)
        {
            if (IsRunning)
            {
                FinishBonusState();
            }
        }

        private void FinishBonusState()
        {
            // The flag passed is IsTypicalBonus, so a free picture view passes false.
            Controller.StateMachine.ApplyState(Strategy.SummaryState, IsTypicalBonus);
        }
    }
}
