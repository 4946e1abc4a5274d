/*
 * Resets the level to its solved default layout for the current size and empty tile, then rebuilds
 * the board through the build-field state.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Mozaik;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	public sealed class EditorMozaikCreateLevelInfoState : EditorMozaikState
	{
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			CreateDefaultInfo();

			Controller.StateMachine.ApplyState<EditorMozaikBuildFieldState>();
		}
	}
}
