/*
 * Declares the pit component as a bare MGComponent subclass with no fields or behaviour of its
 * own.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Crouser.Elements
{
    public sealed class CrousePitForPuzzleElement : MGComponent
    {
    }
}
