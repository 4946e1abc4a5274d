/*
 * Supplies the crouser step of the base ready state: TurnOnNavigator calls the navigator's TurnOn
 * with true.
 */
using ShadowPuzzles.UI.Game.States;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Crouser.States
{
    internal class CrouserGameReadyState : GameReadyState
    {
        protected override void TurnOnNavigator()
        {
            Controller.CrouseNavigator.TurnOn(true);
        }
    }
}
