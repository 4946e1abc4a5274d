/*
 * An editor for pipe-end position troubles that uses only the base creator's step, save and close
 * handling.
 */
using UnityEngine;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	using Domain.Troubles;
	internal sealed class CreatorChangePipeEndPosController : TroubleCreatorController<TroubleChangePositionOfPipeEndInfo>
	{

	}
}
