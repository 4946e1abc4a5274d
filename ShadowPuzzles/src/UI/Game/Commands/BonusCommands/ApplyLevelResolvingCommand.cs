using SyroLio.Core;
using ShadowPuzzles;
using System.Collections.Generic;
using UnityEngine;
using ShadowPuzzles.Domain.GameBonuses;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	/// <summary>
	/// Spends one ResolveLevel bonus and reloads the game scene with the argument true.
	/// </summary>
	[Singletone]
	internal sealed class ApplyLevelResolvingCommand : GameCommand
	{
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			Dictionary<GameBonusType,int> dictBonuses = AppModel.Instance.Player.GameBonuses;
			// Assumes the key is present; a missing key throws.
			dictBonuses[GameBonusType.ResolveLevel] = dictBonuses[GameBonusType.ResolveLevel] - 1;
			AppModel.Instance.SetChanged();
			Controller.LoadScene<GameSceneController>(true);
		}
		
		#endregion
	}
}
