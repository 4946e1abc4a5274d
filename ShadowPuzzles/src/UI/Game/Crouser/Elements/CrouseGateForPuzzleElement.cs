/*
 * Gate piece on the cursor field. It reports that it cannot be moved, and it replaces the ball's
 * blink on selection with nothing. It passes its facing on to its view, so that view must be a
 * CrouseGateView.
 */
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Crouser.Elements
{
    public sealed class CrouseGateForPuzzleElement : CrousePuzzleElementController
    {
        public override bool CanMoveElement => false;

        public void SetDirection(bool isVerticalGate)
        {
            (View as CrouseGateView).SetDirection(isVerticalGate);
        }

        public override void PlaySelectItemAnim()
        {
        }
    }
}
