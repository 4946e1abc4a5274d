/*
 * Drives Facebook sign-in, automatic progress saving, logout and feed posting through the game's
 * real Menu, pop-ups and commands, advancing the engine with TestEngine.Frames between steps. Each
 * pop-up result handler is private, so the helpers bind it by reflection to the command that the
 * login or confirm button would have started. LogIn chains StartMenu, OpenFromOptions and
 * LoginPastTheConnectionCheck, so every signed-in test begins at the Menu. Assertions check both
 * sides of a save: the Graph, read back with the game's own FacebookReadObjectCommand, and the
 * local JSON file, read with Config.Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.Menu.PopUps;
using ShadowPuzzles.UI.PopUps;
using ShadowPuzzles.UI.Utils;
using Sources.ShadowPuzzles.Domain;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.Domain;
using SyroLio.Social.TheFacebook;
using UnityEngine;
using Xunit;

namespace ShadowPuzzles.Tests
{
	/// <summary>
	/// Facebook behind AppController.CheckInternetConnection (false here): each test starts with the code that check
	/// guards. The Graph is the Facebook stand-in's: it keeps what the game saves, and is reset after each test.
	/// </summary>
	public sealed class FacebookTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test and disposes it afterwards, so this runs
		/// after each test whether it passed or failed.
		/// </summary>
		public void Dispose()
		{
			FacebookStandIn.Reset();
		}

		[Fact]
		public void ARefusedSignInChangesNothing_AFirstOneTurnsSavingOn_TheAutomaticSaveIsRestoredOnAnotherDevice()
		{
			AppModel model = StartMenu().Model;
			// The level-progress string of the untouched save, kept to prove that the refused
			// sign-in overwrites nothing.
			string freshLevels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();
			FacebookStandIn.RefuseSignIn = true;
			FacebookNeedLoginPopUpController popUp = OpenFromOptions<FacebookNeedLoginPopUpController>();
			LoginPastTheConnectionCheck(popUp);
			TestEngine.Frames(10);
			// Unity's overloaded == reports a destroyed object as null, which Assert.Null would
			// not, so this shows the pop-up closed even though sign-in was refused.
			Assert.True(popUp == null);
			Assert.Null(model.FacebookPlayer);
			Assert.False(model.IsSavingFacebookMode);
			Assert.Equal(freshLevels, ProgressSavingInFacebookUtil.GetPlayerStatisticData());

			FacebookStandIn.RefuseSignIn = false;
			model = LogIn();
			Assert.Equal(FacebookStandIn.UserId, model.FacebookPlayer.Id);
			Assert.True(model.IsSavingFacebookMode);
			// Saved() reads the file back from Documents, so this checks that the mode was
			// persisted and not only set in memory.
			Assert.True(Saved().IsSavingFacebookMode);

			// Progress as wins and purchases leave it; the app saves it to Facebook by itself.
			model.Player.Statistic.LastUnlockedLevel = 2;
			SetLevel(model, 1, 300, 2);
			SetLevel(model, 2, 0, 0);
			model.FairySkin = FairyCostume.Egypt;
			model.LstUnlockedFairyCostumes.Add(FairyCostume.Egypt);
			model.Player.GameBonuses[GameBonusType.SwapElements] = 4;
			model.Player.Coins = 120;
			// The flag plus SetChanged is what starts the automatic save; the flag reading false
			// after 10 frames shows that the save finished.
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);
			Assert.False(model.NeedSaveFacebookData);
			string levels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();
			string costumes = ProgressSavingInFacebookUtil.GetFairyData();
			string bonuses = ProgressSavingInFacebookUtil.GetPlayerBonusesData();

			// Another device: a fresh save, nobody signed in.
			FB.Logout();
			model = LogIn();
			Assert.Equal(levels, ProgressSavingInFacebookUtil.GetPlayerStatisticData());
			// Index 2 can only be unlocked here through the progress restored from the Graph.
			Assert.True(model.Player.Statistic.Levels[2].IsLevelUnlocked);
			Assert.Equal(costumes, ProgressSavingInFacebookUtil.GetFairyData());
			Assert.Equal(bonuses, ProgressSavingInFacebookUtil.GetPlayerBonusesData());
			Assert.Equal(120, model.Player.Coins);
		}

		[Fact]
		public void AFriendRecordKeepsTheScoreLoadedForThatUserAndMarksItInstalled()
		{
			FacebookUser scored = FacebookSettings.Map.Add(new FacebookUser { Id = "friend", Name = "Ann", Score = 120 });
			// Adding the same Id returns the existing record and merges into it: Score 120
			// survives an add that has no score, and IsInstalled is set.
			Assert.Same(scored, FacebookSettings.Map.Add(new FacebookUser { Id = "friend", Name = "Ann", IsInstalled = true }));
			Assert.Equal(120, scored.Score);
			Assert.True(scored.IsInstalled);
		}

		[Fact]
		public void AChangeWithSavingOnStoresGamesettingsAndClearsTheFlag_AFailureOrNoAnswerIn5sKeepsIt()
		{
			AppModel model = LogIn();
			AppController app = AppController.Instance;
			var results = new List<bool>();
			// Each FacebookProgressSaved outcome is appended in order, true for a stored save and
			// false for a failed or timed-out one.
			app.FacebookProgressSaved += results.Add;
			model.Player.Coins = 73;
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);
			IDictionary saved = ReadGameSettings();
			// The keys are sorted so that the order the game writes them in does not matter;
			// exactly these five must be present.
			Assert.Equal(new[] { "clientdataversion", "coins", "fairycostumes", "gamebonuses", "levelprogress" }, saved.Keys.Cast<string>().OrderBy(k => k));
			Assert.Equal("29", saved["clientdataversion"]);
			// Values are stored as strings, so 73 coins are saved as "73".
			Assert.Equal("73", saved["coins"]);
			Assert.Equal(ProgressSavingInFacebookUtil.GetPlayerStatisticData(), saved["levelprogress"]);
			Assert.False(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true }, results);

			FacebookStandIn.FailGraphCalls = true;
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);
			// A failed Graph call leaves the flag set, so the next change retries the save.
			Assert.True(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true, false }, results);

			// One frame of 6 s: the 5 s time-out runs before the Graph answers.
			FacebookStandIn.FailGraphCalls = false;
			// The flag is still true from the failure, so SetChanged alone triggers another
			// attempt.
			model.SetChanged();
			TestEngine.Frames(1, 6f);
			Assert.True(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true, false, false }, results);
		}

		[Fact]
		public void LogoutShowsTheUser_SavesFirstThenResetsProgressKeepingCoinsAndLivesAndDropsTheUser()
		{
			AppModel model = LogIn();
			AppController app = AppController.Instance;
			model.Player.Statistic.LastUnlockedLevel = 1;
			SetLevel(model, 1, 200, 1);
			model.FairySkin = FairyCostume.Peru;
			model.LstUnlockedFairyCostumes.Add(FairyCostume.Peru);
			model.Player.Coins = 90;
			model.Player.Lives = 3;
			// Captured while index 1 holds 200 points, to show later that the Graph keeps the
			// pre-logout progress even after local progress is reset.
			string levels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();

			FacebookLogOutPopUpController popUp = OpenFromOptions<FacebookLogOutPopUpController>();
			Assert.Equal(FacebookStandIn.UserName, Child(popUp.transform, "_txtName").GetComponent<UnityEngine.UI.Text>().text);
			// Confirm's handler past the connection check: the pop-up's own OnFacebookDataSaved awaits a save it asks for.
			app.FacebookProgressSaved += Handler<Action<bool>>(popUp, "OnFacebookDataSaved");
			// The asserts below show that once this save reports, the handler logs out, resets
			// progress and closes the pop-up.
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);

			Assert.True(popUp == null);
			Assert.False(FB.IsLoggedIn);
			Assert.Null(model.FacebookPlayer);
			Assert.False(model.IsSavingFacebookMode);
			// Progress returns to the start, with index 1 locked again, while coins (90) and lives
			// (3) are kept.
			Assert.Equal(0, model.Player.Statistic.LastUnlockedLevel);
			Assert.False(model.Player.Statistic.Levels[1].IsLevelUnlocked);
			Assert.Equal(AppConfig.Game.StartingCostumeInGame, model.FairySkin);
			Assert.Equal(new[] { AppConfig.Game.StartingCostumeInGame }, model.LstUnlockedFairyCostumes);
			Assert.Equal(90, model.Player.Coins);
			Assert.Equal(3, model.Player.Lives);
			// The dropped user is also gone from the local save file, not only from the model.
			Assert.Null(Saved().FacebookPlayer);
			IDictionary saved = ReadGameSettings();
			// The Graph still holds what was saved before the reset, including the 90 coins.
			Assert.Equal(levels, saved["levelprogress"]);
			Assert.Equal("90", saved["coins"]);
		}

		[Fact]
		public void ThePostAfterAWinGoesThroughFacebookPostCommandToTheSdkFeed()
		{
			// The post command needs no scene, so the engine is started without loading the Menu.
			TestEngine.Start();
			// LevelCompletePopUpController.OnFacebookPostClick past the connection check: its parameters and command.
			string message = string.Format(AppConfig.Facebook.TextMessageGameOver, AppConfig.Facebook.LinkInAppStore);
			MonoCommand.Execute<FacebookPostCommand>(new PostParameters(AppConfig.Facebook.MessageTittle, message,
				AppConfig.Facebook.LinkToFacebookImage, AppConfig.Facebook.LinkInAppStore));
			TestEngine.Frames(10);

			// Single also asserts that exactly one post reached the feed.
			Dictionary<string, string> feed = FacebookStandIn.Posts.Single();
			Assert.Equal(AppConfig.Facebook.MessageTittle, feed["name"]);
			Assert.Equal("Just played another challenging level. Try it out! \n" + AppConfig.Facebook.LinkInAppStore, feed["description"]);
			Assert.Equal("https://images.example/ShadowPuzzle_iconFacebook.png", feed["picture"]);
		}

		/// <summary>A fresh save at the Menu, signed in from the options' login pop-up.</summary>
		private static AppModel LogIn()
		{
			StartMenu();
			LoginPastTheConnectionCheck(OpenFromOptions<FacebookNeedLoginPopUpController>());
			// Ten frames let initialization and the pop-up's sign-in handler complete before the
			// model is returned.
			TestEngine.Frames(10);
			return AppModel.Instance;
		}

		/// <summary>The gamesettings object as the game's own read command finds it on the Graph.</summary>
		private static IDictionary ReadGameSettings()
		{
			// The command reads the object named by GraphObjectName; its Data is only filled after
			// the frames below have run.
			FacebookReadObjectCommand read = MonoCommand.Execute<FacebookReadObjectCommand>(new FacebookObjectParameters(AppConfig.Facebook.GraphObjectName));
			TestEngine.Frames(10);
			return read.Data;
		}

		private static AppModel Saved()
		{
			return Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME);
		}

		private static AppController StartMenu()
		{
			TestEngine.Start();
			// The scene must be registered before LoadScene so that the engine can attach
			// MenuSceneController to it.
			EngineHost.RegisterScene("Menu", typeof(MenuSceneController));
			EngineHost.LoadScene("Menu");
			TestEngine.Frames(10);
			return AppController.Instance;
		}

		/// <summary>Opens the options and taps their Facebook button, which opens the login or logout pop-up.</summary>
		private static T OpenFromOptions<T>() where T : UnityEngine.Object
		{
			OptionButtonController options = UnityEngine.Object.FindObjectOfType<OptionButtonController>();
			EngineHost.Click(Child(options.transform, "_btnMain"));
			// Sixty frames give the options panel time to open before its Facebook button is
			// tapped.
			TestEngine.Frames(60);
			EngineHost.Click(Child(options.transform, "_btnFacebook"));
			TestEngine.Frames(2);
			// Returns null if the pop-up that opened is not of type T, for example the logout
			// pop-up when T is the login one.
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>The login button's handler past the connection check, with the pop-up's own result handler.</summary>
		private static void LoginPastTheConnectionCheck(FacebookNeedLoginPopUpController popUp)
		{
			// The responder calls the pop-up's private OnFacebookInitializeResult once
			// initialization completes, as the login button's handler would.
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken.AddResponder(
				new Responder<FacebookInitializationCommand>(Handler<Action<FacebookInitializationCommand>>(popUp, "OnFacebookInitializeResult")));
		}

		private static T Handler<T>(object target, string name) where T : Delegate
		{
			// If no non-public instance method with that name exists, GetMethod returns null and
			// this throws NullReferenceException.
			return (T)target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(T), target);
		}

		private static void SetLevel(AppModel model, int index, int score, int stars)
		{
			// Indices are zero-based, so index 1 is the level the Map titles "2".
			LevelStatisticInfo level = model.Player.Statistic.Levels[index];
			level.Score = score;
			level.LevelStars = stars;
			level.IsLevelUnlocked = true;
		}

		private static GameObject Child(Transform parent, string name)
		{
			// A depth-first search through the children in order; it returns the first match, or
			// null if none matches.
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				GameObject found = child.gameObject.name == name ? child.gameObject : Child(child, name);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
