/*
 * Exercises the economy: lives bought with coins, the coin shop and in-app purchases, the fairy
 * costume store, in-game bonuses, extra steps and what happens around ads after wins and losses.
 * Save starts the engine and app, applies a test's changes to the model and writes it; OpenMap and
 * OpenLevel then load that save through the menu, map and level pop-up. Where a button first
 * checks the connection and only reports being offline, a test starts the purchase or ad command
 * itself and attaches the pop-up's private result handlers, found by reflection, so the code past
 * the check still runs. Paid and owned products sit in static collections on GoogleIABStandIn, and
 * AppModel.Instance holds the live model.
 */
using System;
using System.Linq;
using System.Reflection;
using Prime31;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.ChartBoost;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.FairyStore;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Unit;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Map.PopUps;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using Sources.ShadowPuzzles.Domain;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.InApp;
using SyroLio.InApp.Commands;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace ShadowPuzzles.Tests
{
	/// <summary>
	/// Coins, lives, bonuses, ads and the fairy store, from a save that has the progress each needs.
	/// Billing is reachable and unpaid unless a test pays; no ad is ever cached.
	/// </summary>
	public sealed class ShopTests : IDisposable
	{
		/// <summary>
		/// Clears the static product collections so one test's purchases do not carry into the
		/// next.
		/// </summary>
		public void Dispose()
		{
			GoogleIABStandIn.PaidPurchases.Clear();
			GoogleIABStandIn.OwnedProducts.Clear();
		}

		[Fact]
		public void TheLivesButtonSellsFiveLivesFor12Coins_WithTooFewCoinsTheCoinShopOpens()
		{
			// With 8 coins the 12-coin purchase cannot go through: the coin shop opens over the
			// lives pop-up and lives stay at 2.
			MapSceneController map = OpenMap(Save(model => { model.Player.Lives = 2; model.Player.Coins = 8; }));
			TestEngine.Click(map.CoinsWithLives, "_btnBuyLives");
			TestEngine.Click(Object.FindObjectOfType<NeedBuyLivesPopUpController>(), "_btnBuy");
			Assert.NotNull(Object.FindObjectOfType<BuyGameCoinsPopUpController>());
			Assert.NotNull(Object.FindObjectOfType<NeedBuyLivesPopUpController>());
			Assert.Equal(2, AppModel.Instance.Player.Lives);

			// A new save replaces the first; with 20 coins the purchase goes through: lives 2 + 5
			// = 7, coins 20 - 12 = 8.
			map = OpenMap(Save(model => { model.Player.Lives = 2; model.Player.Coins = 20; }));
			TestEngine.Click(map.CoinsWithLives, "_btnBuyLives");
			NeedBuyLivesPopUpController popUp = Object.FindObjectOfType<NeedBuyLivesPopUpController>();
			Assert.Equal("+ 5 Lives", Text(popUp, "_txtLivesValue"));
			Assert.Equal("Buy Now For 12", Text(popUp, "_btnBuy"));
			TestEngine.Click(popUp, "_btnBuy");
			// Unity's overloaded == reports a destroyed object as null, which Assert.Null would
			// not see.
			Assert.True(popUp == null);
			Assert.Equal("7", Text(map.CoinsWithLives, "_txtLives"));
			Assert.Equal("8", Text(map.CoinsWithLives, "_txtCoins"));
		}

		[Fact]
		public void TheCoinShopShowsFourPacksAtCachedPrices_OfflineItSaysSo_PastThatUnpaidChangesNothingPaidCreditsOrRemovesAds_ARestoreOnAFreshSaveFindsRemoveAds()
		{
			MapSceneController map = OpenMap(Save(model => { }));
			TestEngine.Click(map.CoinsWithLives, "_btnBuyCoins");
			BuyGameCoinsPopUpController shop = Object.FindObjectOfType<BuyGameCoinsPopUpController>();
			// Pack indices 0 to 3 give 10, 50, 110 and 300 coins at the prices read next.
			Assert.Equal(new[] { "- 10", "- 50", "- 110", "- 300" }, Enumerable.Range(0, 4).Select(i => Text(shop, "_txtPack" + i)));
			Assert.Equal(new[] { "0.99 $", "4.99 $", "9.99 $", "19.99 $" }, Enumerable.Range(0, 4).Select(i => Text(shop, "_btnPack" + i)));
			TestEngine.Click(shop, "_btnPack1");
			// Offline, the pack button only reports the missing connection and buys nothing.
			Assert.Equal("No Internet Connection", Text(Object.FindObjectOfType<MessagePopUpController>(), "_txtMessage"));

			// OnBuyCoinBtnClick / OnRemoweAdsClick past the connection check: the purchase with the pop-up's own handlers.
			string pack = AppConfig.Purchases.GetCoinPackId(1);
			// The pack is not yet in PaidPurchases, so the purchase fails and coins stay at the
			// save's 50.
			Buy(shop, pack, "Coins");
			Assert.Equal(50, AppModel.Instance.Player.Coins);
			// Once paid, the same pack credits 50: 50 + 50 = 100, shown on the map too.
			GoogleIABStandIn.PaidPurchases.Add(pack);
			Buy(shop, pack, "Coins");
			Assert.Equal(100, AppModel.Instance.Player.Coins);
			Assert.Equal("100", Text(map.CoinsWithLives, "_txtCoins"));

			// Unpaid, remove-ads leaves the flag false; paid, it sets the flag, hides the button
			// and is written to the save.
			Buy(shop, AppConfig.Purchases.RemoveAdId, "RemoveAds");
			Assert.False(AppModel.Instance.RemoveAds);
			GoogleIABStandIn.PaidPurchases.Add(AppConfig.Purchases.RemoveAdId);
			Buy(shop, AppConfig.Purchases.RemoveAdId, "RemoveAds");
			Assert.True(AppModel.Instance.RemoveAds);
			Assert.False(TestEngine.Find(shop, "_btnRemoveAds").activeSelf);
			Assert.True(Saved().RemoveAds);

			// OnRestorePurhaseClick past the connection check, from a fresh save: the store still owns remove-ads.
			map = OpenMap(Save(model => { }));
			TestEngine.Click(map.CoinsWithLives, "_btnBuyCoins");
			shop = Object.FindObjectOfType<BuyGameCoinsPopUpController>();
			// Running the download command directly with the pop-up's restore handlers sets
			// RemoveAds again and shows no message.
			AppController.Instance.StateMachine.Execute<DownloadInAppTransactionsCommand>().AsyncToken.AddResponder(new Responder<StateCommand>(
				Handler(shop, "OnListOfMakedPurchasesDownloaded"), Handler(shop, "OnListOfMakedPurchasesFalled")));
			TestEngine.Frames(5);
			Assert.True(AppModel.Instance.RemoveAds);
			Assert.Null(Object.FindObjectOfType<MessagePopUpController>());
		}

		[Fact]
		public void FreeGoldWithNoAdCachedShowsTheCommandsErrorAfterItsThreeSeconds()
		{
			MapSceneController map = OpenMap(Save(model => { }));
			TestEngine.Click(map.CoinsWithLives, "_btnBuyCoins");
			BuyGameCoinsPopUpController shop = Object.FindObjectOfType<BuyGameCoinsPopUpController>();
			// Free gold also checks the connection first and reports being offline.
			TestEngine.Click(shop, "_btnFreeGold");
			MessagePopUpController message = Object.FindObjectOfType<MessagePopUpController>();
			Assert.Equal("No Internet Connection", Text(message, "_txtMessage"));
			TestEngine.Click(message, "_btnClose");

			// OnFreeGoldClicked past the connection check: the ad command with the pop-up's own handlers.
			MonoCommand.Execute<ShowChartBoostAdvertisingCommand>(AdvertisingType.Interstial, AppConfig.Chartboost.CachedLocation)
				.AsyncToken.AddResponder(new Responder<StateCommand>(Handler(shop, "OnVideoWatched"), Handler(shop, "OnVideoWatchedFaullt")));
			// No message at 170 frames and one by 190: the command's failure arrives between the
			// two.
			TestEngine.Frames(170);
			Assert.Null(Object.FindObjectOfType<MessagePopUpController>());
			TestEngine.Frames(20);
			Assert.Equal("Cannot find video for this region. Try latter", Text(Object.FindObjectOfType<MessagePopUpController>(), "_txtMessage"));
			// The failed ad grants nothing; coins stay at the save's 50.
			Assert.Equal(50, AppModel.Instance.Player.Coins);
		}

		[Fact]
		public void TheStoreBrowsesCostumes_BuysAReachableOne_ActivatesAndSavesIt_ShowsTheNextLocked()
		{
			// Level 50 is reached and 30 coins are set; the first costume shown offers neither buy
			// nor activate.
			MapSceneController map = OpenMap(Save(model => { Reach(model, 50); model.Player.Coins = 30; }));
			TestEngine.Click(map.View.BtnToShop.gameObject);
			FairyStoreView view = Object.FindObjectOfType<FairyStoreSceneController>().View;
			Assert.False(view.BtnBuy.gameObject.activeSelf);
			Assert.False(view.BtnActivate.gameObject.activeSelf);

			TestEngine.Click(view.BtnArrowNext.gameObject, 60);
			Assert.Equal("10", Text(view, "_txtPrice"));
			TestEngine.Click(view.BtnBuy.gameObject);
			// Buying costs 10: 30 - 10 = 20 coins, and Kamboja joins the unlocked costumes.
			Assert.Equal(20, AppModel.Instance.Player.Coins);
			Assert.Contains(FairyCostume.Kamboja, AppModel.Instance.LstUnlockedFairyCostumes);
			TestEngine.Click(view.BtnActivate.gameObject);
			Assert.Equal(FairyCostume.Kamboja, AppModel.Instance.FairySkin);
			// Activate hides once the costume is the active skin.
			Assert.False(view.BtnActivate.gameObject.activeSelf);

			TestEngine.Click(view.BtnArrowNext.gameObject, 60);
			// The next costume shows a lock and episode text and offers no buy button, even with
			// 20 coins left.
			Assert.True(TestEngine.Find(view, "_imgLock").activeSelf);
			Assert.Equal("Unlocked in Egypt Episode", Text(view, "_txtLock"));
			Assert.False(view.BtnBuy.gameObject.activeSelf);

			// Escape leaves the store for the Map, where the saved skin and the visible fairy
			// model both are Kamboja.
			TestEngine.Escape();
			Assert.Equal("Map", EngineHost.LoadedScene);
			Assert.Equal(FairyCostume.Kamboja, Saved().FairySkin);
			FairyUnitController fairy = Object.FindObjectOfType<MapSceneController>().View.Fairy;
			Assert.True(TestEngine.Find(fairy, "Kamboja").activeSelf);
			Assert.False(TestEngine.Find(fairy, "Mexico").activeSelf);
		}

		[Fact]
		public void InACrouserLevelSwapAndCursorBonusesRunAndSpendOne_AtZeroTheBuyPanelSellsOneOrOpensTheCoinShop()
		{
			GameSceneController game = OpenLevel(2, model =>
			{
				model.Player.GameBonuses[GameBonusType.SwapElements] = 1;
				model.Player.GameBonuses[GameBonusType.SelectCrouseType] = 1;
				model.Player.Coins = 12;
			});
			// Elements 0 and 3 are swapped; their positions are read first so the swap can be
			// checked both ways.
			PuzzleElementController first = FieldController.Instance.LstPuzzlesElements[0];
			PuzzleElementController second = FieldController.Instance.LstPuzzlesElements[3];
			PositionInField firstPos = first.Position, secondPos = second.Position;
			// Bonus slots are panel children _btn0, _btn1 and so on; in this level slot 1 is swap
			// and slot 2 cursor type.
			TestEngine.Click(Bonus(game, 1));
			Assert.Equal("Choose first puzzle element for swapping", game.View.TxtHowUseBonus.text);
			TestEngine.Click(first.gameObject);
			TestEngine.Click(second.gameObject, 60);
			Assert.Equal(secondPos, first.Position);
			Assert.Equal(firstPos, second.Position);
			Assert.Equal(0, AppModel.Instance.Player.GameBonuses[GameBonusType.SwapElements]);
			Assert.Equal("6", Text(game.View, "_txtStepsLeft"));

			TestEngine.Click(Bonus(game, 2));
			GameChangeCrouserTypePopUpController cursors = Object.FindObjectOfType<GameChangeCrouserTypePopUpController>();
			TestEngine.Click(cursors, "BtnWithoutUpLeft");
			TestEngine.Click(cursors, "_btnSelect", 30);
			Assert.Equal(CrouserType.WithoutUpLeft, game.CrouseNavigator.Model.CrouserType);
			Assert.Equal(0, AppModel.Instance.Player.GameBonuses[GameBonusType.SelectCrouseType]);

			// With the swap count at 0 its button opens the buy panel: 9 coins buy one, 12 - 9 = 3
			// left, and a second buy with 3 coins opens the coin shop without adding one.
			TestEngine.Click(Bonus(game, 1));
			BuyBonusPanelController panel = Object.FindObjectOfType<BuyBonusPanelController>();
			Assert.Equal("Buy 9", Text(panel, "_btnBuy"));
			TestEngine.Click(panel, "_btnBuy");
			Assert.Equal(1, AppModel.Instance.Player.GameBonuses[GameBonusType.SwapElements]);
			Assert.Equal(3, AppModel.Instance.Player.Coins);
			TestEngine.Click(panel, "_btnBuy");
			Assert.NotNull(Object.FindObjectOfType<BuyGameCoinsPopUpController>());
			Assert.Equal(1, AppModel.Instance.Player.GameBonuses[GameBonusType.SwapElements]);
		}

		[Fact]
		public void ShowPictureShowsThePipeLevelSolvedUntilTheTouchIsLifted()
		{
			GameSceneController game = OpenLevel(5, model => model.Player.GameBonuses[GameBonusType.ShowPicture] = 1);
			// Only pieces visible before the bonus are kept, to check they hide and come back.
			PuzzleElementController[] pieces = FieldController.Instance.LstPuzzlesElements.Where(p => p.gameObject.activeSelf).ToArray();
			// Slot 2 in this level is ShowPicture: the playing pieces hide, and the visible ones
			// sit at the level's winning positions in the same order.
			TestEngine.Click(Bonus(game, 2));
			Assert.All(pieces, piece => Assert.False(piece.gameObject.activeSelf));
			Assert.Equal(AppModel.Instance.CurrentLevel.LstPuzzleWinnerPos, FieldController.Instance.LstPuzzlesElements.Where(p => p.gameObject.activeSelf).Select(p => p.Position));

			// A press and release of the mouse ends the picture: the pieces return, the bonus is
			// spent and the count stays at the level's 6 steps.
			EngineHost.SetMouse(Vector2.zero, true);
			TestEngine.Frames(2);
			EngineHost.SetMouse(Vector2.zero, false);
			TestEngine.Frames(10);
			Assert.All(pieces, piece => Assert.True(piece.gameObject.activeSelf));
			Assert.Equal(0, AppModel.Instance.Player.GameBonuses[GameBonusType.ShowPicture]);
			Assert.Equal("6", Text(game.View, "_txtStepsLeft"));
		}

		[Fact]
		public void ResolveSpendsOneResolveLevelAndAutoPlaysTheCrouserLevelToAWin()
		{
			GameSceneController game = OpenLevel(2, model => model.Player.GameBonuses[GameBonusType.ResolveLevel] = 1);
			// Slot 0 spends the one ResolveLevel bonus; RemovePuzzle is checked as well and reads
			// 0.
			TestEngine.Click(Bonus(game, 0), 60);
			Assert.Equal(0, AppModel.Instance.Player.GameBonuses[GameBonusType.ResolveLevel]);
			Assert.Equal(0, AppModel.Instance.Player.GameBonuses[GameBonusType.RemovePuzzle]);
			// 900 frames give the automatic moves time to reach the win.
			TestEngine.Frames(900);
			Assert.NotNull(Object.FindObjectOfType<LevelCompletePopUpController>());
		}

		[Fact]
		public void OutOfStepsNineCoinsBuyMaxOfTwoAndTwentyPercentOfTheStartSteps()
		{
			GameSceneController game = OpenLevel(5, model => model.Player.Coins = 20);
			GameObject piece = FieldController.Instance.GetElementByPos(new PositionInField(3, 2)).gameObject;
			// Six taps on one piece slide it back and forth, spending all six steps.
			for (int i = 0; i < 6; i++)
				TestEngine.Click(piece, 90);
			BuyAditionalStepsPopUpController popUp = Object.FindObjectOfType<BuyAditionalStepsPopUpController>();
			// Two steps with six start steps: 20% of 6 is 1.2, below 2, so 2 is offered, for 9
			// coins.
			Assert.Equal("+ 2 Steps", Text(popUp, "_txtBuyTittle"));
			Assert.Equal("Buy Now For 9", Text(popUp, "_btnBuy"));
			TestEngine.Click(popUp, "_btnBuy", 30);
			Assert.True(popUp == null);
			// 20 - 9 = 11 coins; the two bought steps show, and the next tap spends one of them.
			Assert.Equal(11, AppModel.Instance.Player.Coins);
			Assert.Equal("2", Text(game.View, "_txtStepsLeft"));
			TestEngine.Click(piece, 90);
			Assert.Equal("1", Text(game.View, "_txtStepsLeft"));
		}

		[Fact]
		public void AfterTheSecondLossOrTheThirdWinWithNoAdCachedPlayGoesOn()
		{
			// The counts start one short: this win makes CompleteLevelCount 3 and the later exit
			// makes LoosingLevelsCount 2, and with no ad cached the flow still reaches the Map
			// both times.
			GameSceneController game = OpenLevel(4, model => { model.LoosingLevelsCount = 1; model.CompleteLevelCount = 2; });
			// The three taps that solve level index 4, as in the pipe level test.
			foreach (PositionInField pos in new[] { new PositionInField(3, 2), new PositionInField(2, 2), new PositionInField(2, 3) })
				TestEngine.Click(FieldController.Instance.GetElementByPos(pos).gameObject, 90);
			TestEngine.Frames(300);
			TestEngine.Click(Object.FindObjectOfType<LevelCompletePopUpController>(), "_btnToNextLevel", 60);
			Assert.Equal("Map", EngineHost.LoadedScene);
			Assert.Equal(3, AppModel.Instance.CompleteLevelCount);

			// The Map opens the next level's pop-up by itself.
			TestEngine.Frames(300);
			TestEngine.Click(Object.FindObjectOfType<LevelInfoPopUpController>(), "_btnPlay", 60);
			game = Object.FindObjectOfType<GameSceneController>();
			TestEngine.Click(game.View.BtnPause.gameObject);
			TestEngine.Click(Object.FindObjectOfType<GamePausedPopUpController>(), "_btnExit");
			TestEngine.Click(Object.FindObjectOfType<AreYouSureWantToExitPopUpController>(), "_btnExit");
			TestEngine.Click(Object.FindObjectOfType<GameLoseLevelPopUpController>(), "_btnExit", 60);
			Assert.Equal("Map", EngineHost.LoadedScene);
			Assert.Equal(2, AppModel.Instance.LoosingLevelsCount);
			// Exiting through the lose pop-up costs a life, leaving 4.
			Assert.Equal(4, AppModel.Instance.Player.Lives);
		}

		/// <summary>A save with the Facebook prompt seen and the given progress; returns its documents folder.</summary>
		private static string Save(Action<AppModel> progress)
		{
			string documents = TestEngine.Start();
			AppModel model = TestEngine.StartApp().Model;
			model.IsStartConnectToFacebookShowed = true;
			// The test's changes are applied before Save so they reach the file the menu loads.
			progress(model);
			model.Save();
			return documents;
		}

		/// <summary>The player has reached the level: every level up to it open.</summary>
		private static void Reach(AppModel model, int level)
		{
			model.Player.Statistic.LastUnlockedLevel = level;
			model.Player.Statistic.IsLastOpenLevelAnimPlayed = true;
			for (int i = 0; i <= level; i++)
				model.Player.Statistic.Levels[i].IsLevelUnlocked = true;
		}

		private static MapSceneController OpenMap(string documents)
		{
			TestEngine.StartMenu(documents);
			// Registering the Game scene lets the level pop-up's Play load it.
			EngineHost.RegisterScene("Game", typeof(GameSceneController));
			TestEngine.Click(Object.FindObjectOfType<MenuSceneController>().View.BtnMap.gameObject);
			return Object.FindObjectOfType<MapSceneController>();
		}

		/// <summary>The Map, the level's pop-up, Play: the Game scene of a saved game that has reached the level.</summary>
		private static GameSceneController OpenLevel(int level, Action<AppModel> progress)
		{
			// Reach runs before the test's changes, so a test can override anything Reach set.
			OpenMap(Save(model => { Reach(model, level); progress(model); }));
			TestEngine.Click(Object.FindObjectsOfType<MapLevelView>().Single(view => view.Model.Number == level), "_btnLevel");
			TestEngine.Click(Object.FindObjectOfType<LevelInfoPopUpController>(), "_btnPlay", 60);
			return Object.FindObjectOfType<GameSceneController>();
		}

		private static AppModel Saved()
		{
			// Reads the file back, so assertions see what was written rather than the live model.
			return Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME);
		}

		private static GameObject Bonus(GameSceneController game, int slot)
		{
			return TestEngine.Find(game.BonusesPanel, "_btn" + slot);
		}

		private static void Buy(BuyGameCoinsPopUpController shop, string productId, string what)
		{
			// Success or failure goes to the pop-up's own handlers, e.g. OnSuccesfullCoinsPurchase
			// or OnFailedCoinsPurchase when what is "Coins"; five frames pass before the caller
			// asserts.
			InAppManager.Instance.Buy(productId).AddResponder(new Responder<StateCommand>(
				Handler(shop, "OnSuccesfull" + what + "Purchase"), Handler(shop, "OnFailed" + what + "Purchase")));
			TestEngine.Frames(5);
		}

		private static Action<StateCommand> Handler(object target, string name)
		{
			// GetMethod returns null when no private instance method has that name, and the
			// delegate call then throws; the method must take one StateCommand and return void.
			return (Action<StateCommand>)target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(Action<StateCommand>), target);
		}

		private static string Text(Component root, string name)
		{
			return TestEngine.Find(root, name).GetComponent<Text>().text;
		}
	}
}
