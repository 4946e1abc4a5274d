/*
 * Prepares the store. It caches a Chartboost interstitial, builds FairyStoreModel from the app
 * model, binds it to the view and the coins display, starts the idle animation and moves to
 * FairyStoreReadyState.
 */
using System.Collections.Generic;
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI.Atlas;
using Sources.ShadowPuzzles.Domain;
using ShadowPuzzles.UI.ChartBoost;


namespace ShadowPuzzles.UI.FairyStore.States
{
	public sealed class FairyStoreInitializeState : FairyStoreState
	{
		#region State implementation

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			ChartboostAdapter.cacheInterstitial(AppConfig.Chartboost.CachedLocation);

			Controller.Model = new FairyStoreModel(AppModel.Instance);
			View.Model = Model;

			Controller.CoinsWithLives.Model = Model.AppModel;
			View.MainItem.PlayIdleAnim();

			List<FairyCostume> lstOfReportedUnlockedFairyCostumes = AppModel.Instance.LstOfReportedUnlockedFairyCostumes;
			if (lstOfReportedUnlockedFairyCostumes.Count > 0)
			{
				// If costumes were reported as unlocked, open on the last one reported. Then clear
				// the list and mark both models changed, so each report is shown only once.
				Model.CurrentSkin = lstOfReportedUnlockedFairyCostumes[lstOfReportedUnlockedFairyCostumes.Count - 1];
				lstOfReportedUnlockedFairyCostumes.Clear();
				Model.SetChanged();
				AppModel.Instance.SetChanged();
			}

			Controller.StateMachine.ApplyState<FairyStoreReadyState>();
		}

		#endregion
	}
}
