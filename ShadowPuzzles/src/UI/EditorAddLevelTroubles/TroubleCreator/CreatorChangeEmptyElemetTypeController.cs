/*
 * An editor for change-empty-element troubles that relies only on the base creator's step field,
 * save and close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	using Domain.Troubles;
	internal sealed class CreatorChangeEmptyElemetTypeController : TroubleCreatorController<TroubleChangeEmptyElementTypeInfo>
	{
	}
}
