/*
 * An editor for move-outside-field troubles that needs nothing beyond the base creator's step
 * field, save and close buttons.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	internal sealed class CreatorMoveOutsideFieldTroubleController : TroubleCreatorController<TroubleThrowElementFromFieldInfo>
	{

	}
}
