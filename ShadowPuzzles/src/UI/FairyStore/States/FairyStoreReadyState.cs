/*
 * Idle state of the store that waits for input. On start it connects the buy, activate and arrow
 * buttons, the exit button and swipes to handlers, and removes them when its resources are
 * released. Buying and activating change the app model in place. Arrows and swipes hand over to
 * FairyStoreChangeCurrentFairyState with true for next or false for previous, and exit loads the
 * map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.PopUps;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.FairyStore.States
{
	public sealed class FairyStoreReadyState : FairyStoreState
	{
		/// <summary>
		/// Set on the first next or previous request, so a second tap or swipe during the same
		/// state does not apply the transition again.
		/// </summary>
		private bool _goToNextState;

		#region State implementation

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			Subscription(true);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			Subscription(false);
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Escape is also the Android back button in Unity, so it leaves the store like the
			// exit button.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnExitClicked();
			}
		}

		#endregion

		#region Methods

		private void Subscription(bool subscribe)
		{
			if (subscribe)
			{
				View.BtnBuy.onClick.AddListener(OnBuyClick);
				View.BtnActivate.onClick.AddListener(OnActivateClick);
				View.BtnArrowNext.onClick.AddListener(OnArrowNextClicked);
				View.BtnArrowPrevious.onClick.AddListener(OnArrowPreviousClicked);
				Controller.Options.ExitButtonClicked += OnExitClicked;
				Controller.SwapDetecter.Swapped += OnSwapped;
			}
			else
			{
				// RemoveAllListeners clears every listener on these buttons, not only the ones
				// this state added.
				View.BtnBuy.onClick.RemoveAllListeners();
				View.BtnActivate.onClick.RemoveAllListeners();
				View.BtnArrowNext.onClick.RemoveAllListeners();
				View.BtnArrowPrevious.onClick.RemoveAllListeners();
				Controller.Options.ExitButtonClicked -= OnExitClicked;
				Controller.SwapDetecter.Swapped -= OnSwapped;
			}
		}

		private void OnActivateClick()
		{
			MonoSingleton<SoundManager>.Instance.PlayTapEffect();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.FairyAha, false);
			Model.AppModel.FairySkin = Model.CurrentSkin;
			Model.AppModel.SetChanged();
			Model.SetChanged();
		}

		private void OnBuyClick()
		{
			MonoSingleton<SoundManager>.Instance.PlayTapEffect();

			// The happy animation plays whether or not the purchase succeeds.
			View.MainItem.PlayHappyAnim();

			int price = AppConfig.Purchases.GetFairySkinPrice(Model.CurrentSkin);

			// E.g. a price of 100 with 150 coins leaves 50 and adds the costume to the unlocked
			// list; with 80 coins nothing changes and the coin shop opens instead.
			if(Model.AppModel.Player.Coins >= price)
			{
				Model.AppModel.Player.Coins -= price;
				Model.AppModel.LstUnlockedFairyCostumes.Add(Model.CurrentSkin);
				Model.AppModel.SetChanged();
				Model.SetChanged();
				return;
			}

			UIManager.OpenPopUp<BuyGameCoinsPopUpController>();
		}

		private void OnArrowPreviousClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayTapEffect();
			ToPreviousFairySkin();
		}

		private void OnArrowNextClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayTapEffect();
			ToNextFairySkin();
		}

		private void OnExitClicked()
		{
			Controller.LoadScene<MapSceneController>();
		}

		private void OnSwapped(UnityEngine.EventSystems.MoveDirection dir)
		{
			// The arrows' enabled flags double as range checks, so a swipe past the first or last
			// costume is ignored.
			if (dir == MoveDirection.Right && View.BtnArrowNext.enabled)
			{
				ToNextFairySkin();
			}
			else if (dir == MoveDirection.Left && View.BtnArrowPrevious.enabled)
			{
				ToPreviousFairySkin();
			}
		}

		private void ToNextFairySkin()
		{
			if (_goToNextState == false)
			{
				_goToNextState = true;
				Controller.StateMachine.ApplyState<FairyStoreChangeCurrentFairyState>(true);
			}
		}

		private void ToPreviousFairySkin()
		{
			if (_goToNextState == false)
			{
				_goToNextState = true;
				Controller.StateMachine.ApplyState<FairyStoreChangeCurrentFairyState>(false);
			}
		}

		#endregion
	}
}
