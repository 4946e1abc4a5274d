/*
 * Enters the ready state for pipe levels. Its only pipe-specific step is switching the finger
 * navigator on by calling TurnOn with true.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.States;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Pipe.States
{
    #region Usings

    #endregion

    internal sealed class PipeGameReadyState : GameReadyState
    {
        protected override void TurnOnNavigator()
        {
            this.Controller.FingerNavigator.TurnOn(true);
        }
    }
}
