/*
 * Ball controller for the cursor puzzle: selecting a ball runs the base select animation and then
 * the BlickElementAnimCommand blink through the element's state machine.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements.Commands;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Crouser.Elements
{
    public class CrousePuzzleElementController : PuzzleElementController
    {
        public override void PlaySelectItemAnim()
        {
            base.PlaySelectItemAnim();
            StateMachine.Execute<BlickElementAnimCommand>();
        }
    }
}
