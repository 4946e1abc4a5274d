/*
 * Base for the game scene states: gives them the controller's view, model and strategy. On start
 * it disables both navigators, the pause button and the bonus panel, so each state begins with
 * input locked and turns on only what it needs.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Commands;
using ShadowPuzzles.UI.Game.Commands.BonusCommands;
using ShadowPuzzles.UI.Game.Strategy;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.States
{
    internal abstract class GameState : StateWithComponentCommand<GameSceneController>
    {
        protected GameView View
        {
            get { return Controller.View; }
        }

        protected GameModel Model
        {
            get { return Controller.Model; }
        }

        protected GameSceneStrategy Strategy
        {
            get { return Controller.Strategy; }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            Controller.CrouseNavigator.TurnOn(false);
            Controller.FingerNavigator.TurnOn(false);
            View.BtnPause.interactable = false;
            Controller.BonusesPanel.Interactable = false;
        }
    }
}
