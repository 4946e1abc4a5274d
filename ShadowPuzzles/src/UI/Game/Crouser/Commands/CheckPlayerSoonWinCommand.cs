/*
 * Declares a state command that adds no members to StateCommand, so running it behaves exactly as
 * its base class does.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.Core;
using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States;

namespace ShadowPuzzles.UI.Game.Crouser.Commands
{
    public class CheckPlayerSoonWinCommand : StateCommand
    {
    }
}
