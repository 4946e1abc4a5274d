/*
 * Checks the Menu, Map and Fairy Store scenes and the pop-up system by clicking the game's own
 * buttons through TestEngine and asserting on EngineHost's loaded scene, its quit flag and the UI
 * that results. It covers how UIManager puts pop-ups on the pop-up camera with a glass, orders
 * them and honours the Singletone attribute; a load without a scene name; Escape navigation; sound
 * settings that persist; and the Map's starting state with scene round trips. Each test starts
 * from TestEngine.StartMenu, and the sound test passes back the documents folder it returned so
 * the restart reads the same save.
 */
using System.Linq;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.FairyStore;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using SyroLio.Core;
using SyroLio.Core.Cameras;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ShadowPuzzles.Tests
{
	/// <summary>The Menu, the Map and pop-ups from the Menu, through the game's own buttons.</summary>
	public sealed class MenuAndMapTests
	{
		/// <summary>
		/// The smallest possible pop-up marked Singletone, used only to check that opening it twice
		/// leaves one instance.
		/// </summary>
		[Singletone]
		private sealed class OnePopUp : UIPopUpController
		{
		}

		[Fact]
		public void APopUpOpensOverTheSceneWithItsGlassAndClosesWithItsButton_ALaterOneIsDrawnOverIt_ASingletoneOneOpenedTwiceStaysOne()
		{
			TestEngine.StartMenu();
			FacebookNeedLoginPopUpController popUp = UIManager.OpenPopUp<FacebookNeedLoginPopUpController>();
			TestEngine.Frames(2);
			// The pop-up's canvas is rendered by the camera of the PopUpCamera in the scene.
			Assert.Same(Object.FindObjectOfType<PopUpCamera>().camera, popUp.PopUpCanvas.worldCamera);
			Assert.NotNull(popUp.GetComponentInChildren<UIPopUpGlass>());
			TestEngine.Click(popUp, "_btnClose");
			Assert.True(popUp == null);

			UIManager.OpenPopUp<OnePopUp>();
			UIManager.OpenPopUp<OnePopUp>();
			TestEngine.Frames(2);
			Assert.Single(Object.FindObjectsOfType<OnePopUp>());

			// One opened by its type after one opened by the generic call is drawn over it.
			popUp = UIManager.OpenPopUp<FacebookNeedLoginPopUpController>();
			// The call by type also returns the controller, and its SortingOrder is higher than
			// that of the one opened first.
			Assert.True(UIManager.OpenPopUp(typeof(FacebookNeedLoginPopUpController)).SortingOrder > popUp.SortingOrder);
		}

		[Fact]
		public void LoadingAControllerWithoutASceneNameThrows()
		{
			TestEngine.StartMenu();
			// The base UISceneController has no scene name; Assert.Throws only matches the exact
			// type System.Exception, not a subclass.
			System.Exception exception = Assert.Throws<System.Exception>(() => UIManager.Load(typeof(UISceneController)));
			Assert.StartsWith("Scene name for type", exception.Message);
		}

		[Fact]
		public void TheMenuShowsMapAndOptions_MapLoadsTheMap_EscapeThereComesBackAndEscapeInTheMenuQuits()
		{
			TestEngine.StartMenu();
			MenuSceneController menu = Object.FindObjectOfType<MenuSceneController>();
			Assert.True(menu.View.BtnMap.gameObject.activeInHierarchy);
			Assert.True(menu.Options.gameObject.activeInHierarchy);
			Assert.False(menu.View.BtnCrouseEditor.gameObject.activeInHierarchy);

			TestEngine.Click(menu.View.BtnMap.gameObject);
			Assert.Equal("Map", EngineHost.LoadedScene);
			// The first visit to the Map opens the Facebook login prompt, which is closed before
			// Escape is pressed.
			TestEngine.Click(Object.FindObjectOfType<FacebookNeedLoginPopUpController>(), "_btnClose");
			TestEngine.Escape();
			Assert.Equal("Menu", EngineHost.LoadedScene);
			Assert.False(EngineHost.QuitRequested);
			TestEngine.Escape();
			// Escape in the Menu only sets EngineHost's quit request.
			Assert.True(EngineHost.QuitRequested);
		}

		[Fact]
		public void SoundAndMusicToggleInTheOptionsAndStayToggledAfterARestart()
		{
			// StartMenu returns the documents folder it used; 45 frames let the options panel open
			// before its buttons are tapped.
			string documents = TestEngine.StartMenu();
			OptionButtonController options = Object.FindObjectOfType<OptionButtonController>();
			TestEngine.Click(options, "_btnMain", 45);
			TestEngine.Click(options, "_btnSound");
			TestEngine.Click(options, "_btnMusic");
			Assert.False(SoundManager.Instance.IsSoundEffectEnabled);

			// Restarting over the same documents folder reloads both settings from the save, and
			// their button sprites show OFF.
			TestEngine.StartMenu(documents);
			options = Object.FindObjectOfType<OptionButtonController>();
			Assert.False(SoundManager.Instance.IsSoundEffectEnabled);
			Assert.False(SoundManager.Instance.IsBackgroundMusicEnabled);
			Assert.Equal("Button_SoundOFF", TestEngine.Find(options, "_imgSound").GetComponent<Image>().sprite.name);
			Assert.Equal("Button_MusicOFF", TestEngine.Find(options, "_imgMusic").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void TheMapStartsAroundTheLastUnlockedLevelWithHeaderAndFairy_OptionsExitGoesToTheMenu_TheShopToTheStoreAndBack()
		{
			TestEngine.StartMenu();
			TestEngine.Click(Object.FindObjectOfType<MenuSceneController>().View.BtnMap.gameObject);
			MapSceneController map = Object.FindObjectOfType<MapSceneController>();
			FacebookNeedLoginPopUpController prompt = Object.FindObjectOfType<FacebookNeedLoginPopUpController>();
			TestEngine.Click(prompt, "_btnClose");
			Assert.True(prompt == null);
			Assert.True(map.Model.IsStartConnectToFacebookShowed);
			// A fresh save starts with 50 coins and 5 lives.
			Assert.Equal("50", TestEngine.Find(map.CoinsWithLives, "_txtCoins").GetComponent<Text>().text);
			Assert.Equal("5", TestEngine.Find(map.CoinsWithLives, "_txtLives").GetComponent<Text>().text);
			// The Map builds three scroll items, starting at indices 0, 9 and 17, holding 24 level
			// views in all.
			Assert.Equal(new[] { 0, 9, 17 }, Object.FindObjectsOfType<MapScrollItem>().Select(item => item.StartLevelIndex).OrderBy(level => level));
			Assert.Equal(24, Object.FindObjectsOfType<MapLevelView>().Length);
			Assert.Equal(map.MapScroll.GetFairyPosForLevel(0), TestEngine.Find(map.View.Fairy, "_fairyAnimation").transform.position);

			TestEngine.Click(map.Options, "_btnMain", 45);
			// Exit in the Map's options returns to the Menu, while Exit in the store's options
			// returns to the Map.
			TestEngine.Click(map.Options, "_btnExit");
			Assert.Equal("Menu", EngineHost.LoadedScene);
			TestEngine.Click(Object.FindObjectOfType<MenuSceneController>().View.BtnMap.gameObject);
			TestEngine.Click(Object.FindObjectOfType<MapSceneController>().View.BtnToShop.gameObject);
			Assert.Equal("FairyStore", EngineHost.LoadedScene);
			FairyStoreSceneController store = Object.FindObjectOfType<FairyStoreSceneController>();
			TestEngine.Click(store.Options, "_btnMain", 45);
			TestEngine.Click(store.Options, "_btnExit");
			Assert.Equal("Map", EngineHost.LoadedScene);
		}
	}
}
