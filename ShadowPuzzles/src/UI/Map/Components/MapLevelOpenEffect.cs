/*
 * Empty component type that MapLevelView creates and attaches to a level button when that level
 * unlocks.
 */
using UnityEngine;
using SyroLio.UI;

namespace ShadowPuzzles.UI.Map.Components
{
	public class MapLevelOpenEffect : MGComponent
	{
	}
}
