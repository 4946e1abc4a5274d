/*
 * Shows the purchase panel for a bonus the player has none of: args[0] is the bonus type as an int
 * and args[1] the Transform the panel is placed at. Closing the panel returns to the strategy's
 * ready state.
 */
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.Components;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.States
{
    internal sealed class GameBuyAditionalBonusesState : GameState
    {
        private BuyBonusPanelController _buyPopUp;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            _buyPopUp = SyroLio.UI.PrefabFactory.CreateInstance<BuyBonusPanelController>();
            _buyPopUp.Closed += OnPopUpClosed;
            _buyPopUp.ShowPanel((GameBonusType)(int)args[0], args[1] as Transform, Vector2.zero);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // The handler is detached only when the panel was created.
            if (_buyPopUp != null)
            {
                _buyPopUp.Closed -= OnPopUpClosed;
            }
        }

        private void OnPopUpClosed(BuyBonusPanelController popUp)
        {
            Controller.StateMachine.ApplyState(Strategy.ReadyState);
        }
    }
}
