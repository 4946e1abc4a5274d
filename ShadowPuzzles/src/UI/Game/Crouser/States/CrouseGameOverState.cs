/*
 * Ends a crouser game like the base game-over state, then deactivates the navigator object so it
 * is no longer shown.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States;
using ShadowPuzzles.UI.Game.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Crouser.States
{
	class CrouseGameOverState : GameOverState
	{		
		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			Controller.CrouseNavigator.gameObject.SetActive(false);
		}		
	}
}
