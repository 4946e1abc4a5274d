using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook;
using Facebook.MiniJSON;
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
	/// J29–J32 behind AppController.CheckInternetConnection (false here): each test starts with the code that check
	/// guards. The Graph is this class's Answer: it keeps the objects written to it and lists every call.
	/// </summary>
	public sealed class FacebookTests : IDisposable
	{
		private const string kUserId = "1001";
		private const string kGameSettings = "me/objects/shadowpuzzles:gamesettings";

		private readonly Dictionary<string, IDictionary> _objects = new Dictionary<string, IDictionary>();
		private readonly List<KeyValuePair<string, Dictionary<string, string>>> _calls = new List<KeyValuePair<string, Dictionary<string, string>>>();
		private bool _refuseWrites;

		public FacebookTests()
		{
			FacebookStandIn.GraphAnswerer = Answer;
		}

		public void Dispose()
		{
			FacebookStandIn.LetSignInThrough(null, null);
			FacebookStandIn.GraphAnswerer = null;
			FB.Logout();
		}

		[Fact]
		public void J29_ARefusedSignInClosesThePromptAndChangesNothing_ALetThroughOneRestoresTheSavedProgressAndTurnsSavingOn()
		{
			AppModel model = StartMenu().Model;
			// The object another device saved: what SaveFacebookProgressCommand stores, written by the util's getters.
			model.Player.Statistic.LastUnlockedLevel = 2;
			SetLevel(model, 1, 300, 2);
			SetLevel(model, 2, 0, 0);
			model.FairySkin = FairyCostume.Egypt;
			model.LstUnlockedFairyCostumes.Add(FairyCostume.Egypt);
			model.Player.GameBonuses[GameBonusType.SwapElements] = 4;
			string levels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();
			string costumes = ProgressSavingInFacebookUtil.GetFairyData();
			string bonuses = ProgressSavingInFacebookUtil.GetPlayerBonusesData();
			_objects[kGameSettings] = new Dictionary<string, object>
			{
				{ "clientdataversion", "29" }, { "levelprogress", levels }, { "coins", "120" },
				{ "fairycostumes", costumes }, { "gamebonuses", bonuses }
			};
			model = StartMenu().Model;
			string freshLevels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();

			FacebookNeedLoginPopUpController popUp = OpenFromOptions<FacebookNeedLoginPopUpController>();
			LoginPastTheConnectionCheck(popUp);
			TestEngine.Frames(10);
			Assert.True(popUp == null);
			Assert.Null(model.FacebookPlayer);
			Assert.False(model.IsSavingFacebookMode);
			Assert.Equal(50, model.Player.Coins);
			Assert.Equal(freshLevels, ProgressSavingInFacebookUtil.GetPlayerStatisticData());

			FacebookStandIn.LetSignInThrough(kUserId, "token");
			popUp = OpenFromOptions<FacebookNeedLoginPopUpController>();
			LoginPastTheConnectionCheck(popUp);
			TestEngine.Frames(10);
			Assert.True(popUp == null);
			Assert.Equal(kUserId, model.FacebookPlayer.Id);
			Assert.Equal(levels, ProgressSavingInFacebookUtil.GetPlayerStatisticData());
			Assert.True(model.Player.Statistic.Levels[2].IsLevelUnlocked);
			Assert.Equal(costumes, ProgressSavingInFacebookUtil.GetFairyData());
			Assert.Equal(bonuses, ProgressSavingInFacebookUtil.GetPlayerBonusesData());
			Assert.Equal(120, model.Player.Coins);
			Assert.True(model.IsSavingFacebookMode);
			Assert.True(Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME).IsSavingFacebookMode);
		}

		[Fact]
		public void J30_AChangeWithSavingOnStoresGamesettingsAndClearsTheFlag_AFailureOrNoAnswerIn5sKeepsIt()
		{
			TestEngine.Start();
			AppController app = TestEngine.StartApp();
			AppModel model = app.Model;
			var results = new List<bool>();
			app.FacebookProgressSaved += results.Add;
			FacebookStandIn.LetSignInThrough(kUserId, "token");
			model.FacebookPlayer = new FacebookUser { Id = kUserId };
			model.IsSavingFacebookMode = true;
			model.Player.Coins = 73;
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);
			IDictionary saved = _objects[kGameSettings];
			Assert.Equal(new[] { "clientdataversion", "coins", "fairycostumes", "gamebonuses", "levelprogress" }, saved.Keys.Cast<string>().OrderBy(k => k));
			Assert.Equal("29", saved["clientdataversion"]);
			Assert.Equal("73", saved["coins"]);
			Assert.Equal(ProgressSavingInFacebookUtil.GetPlayerStatisticData(), saved["levelprogress"]);
			Assert.False(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true }, results);

			_refuseWrites = true;
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);
			Assert.True(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true, false }, results);

			// One frame of 6 s: the 5 s time-out runs before the Graph is reached.
			_refuseWrites = false;
			int calls = _calls.Count;
			model.SetChanged();
			TestEngine.Frames(1, 6f);
			Assert.Equal(calls, _calls.Count);
			Assert.True(model.NeedSaveFacebookData);
			Assert.Equal(new[] { true, false, false }, results);
		}

		[Fact]
		public void J31_LogoutSavesFirstThenResetsProgressKeepingCoinsAndLivesAndDropsTheUser()
		{
			AppController app = StartMenu();
			AppModel model = app.Model;
			FacebookStandIn.LetSignInThrough(kUserId, "token");
			model.FacebookPlayer = new FacebookUser { Id = kUserId, Name = "Ann" };
			model.IsSavingFacebookMode = true;
			model.Player.Statistic.LastUnlockedLevel = 1;
			SetLevel(model, 1, 200, 1);
			model.FairySkin = FairyCostume.Peru;
			model.LstUnlockedFairyCostumes.Add(FairyCostume.Peru);
			model.Player.Coins = 90;
			model.Player.Lives = 3;
			string levels = ProgressSavingInFacebookUtil.GetPlayerStatisticData();

			FacebookLogOutPopUpController popUp = OpenFromOptions<FacebookLogOutPopUpController>();
			// Confirm's handler past the connection check: the pop-up's own OnFacebookDataSaved awaits a save it asks for.
			app.FacebookProgressSaved += Handler<Action<bool>>(popUp, "OnFacebookDataSaved");
			model.NeedSaveFacebookData = true;
			model.SetChanged();
			TestEngine.Frames(10);

			Assert.Equal(levels, _objects[kGameSettings]["levelprogress"]);
			Assert.Equal("90", _objects[kGameSettings]["coins"]);
			Assert.True(popUp == null);
			Assert.False(FB.IsLoggedIn);
			Assert.Null(model.FacebookPlayer);
			Assert.False(model.IsSavingFacebookMode);
			Assert.Equal(0, model.Player.Statistic.LastUnlockedLevel);
			Assert.False(model.Player.Statistic.Levels[1].IsLevelUnlocked);
			Assert.Equal(AppConfig.Game.StartingCostumeInGame, model.FairySkin);
			Assert.Equal(new[] { AppConfig.Game.StartingCostumeInGame }, model.LstUnlockedFairyCostumes);
			Assert.Equal(90, model.Player.Coins);
			Assert.Equal(3, model.Player.Lives);
			Assert.Null(Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME).FacebookPlayer);
		}

		[Fact]
		public void J32_ThePostAfterAWinGoesThroughFacebookPostCommandToTheSdkFeed()
		{
			TestEngine.Start();
			FacebookStandIn.LetSignInThrough(kUserId, "token");
			// LevelCompletePopUpController.OnFacebookPostClick past the connection check: its parameters and command.
			string message = string.Format(AppConfig.Facebook.TextMessageGameOver, AppConfig.Facebook.LinkInAppStore);
			MonoCommand.Execute<FacebookPostCommand>(new PostParameters(AppConfig.Facebook.MessageTittle, message,
				AppConfig.Facebook.LinkToFacebookImage, AppConfig.Facebook.LinkInAppStore));
			TestEngine.Frames(10);

			Dictionary<string, string> feed = _calls.Single(call => call.Key == "me/feed").Value;
			Assert.Equal(AppConfig.Facebook.MessageTittle, feed["name"]);
			Assert.Equal("Just played another challenging level. Try it out! \n" + AppConfig.Facebook.LinkInAppStore, feed["description"]);
			Assert.Equal("https://images.example/ShadowPuzzle_iconFacebook.png", feed["picture"]);
		}

		/// <summary>The Graph: the signed-in user, the objects written and read back, and any other call accepted.</summary>
		private FBResult Answer(string query, HttpMethod method, Dictionary<string, string> fields)
		{
			_calls.Add(new KeyValuePair<string, Dictionary<string, string>>(query, fields));
			if (query.StartsWith("me?"))
				return new FBResult(Json.Serialize(new Dictionary<string, object> { { "id", kUserId }, { "name", "Ann" } }));
			if (!query.StartsWith("me/objects/"))
				return new FBResult("{\"id\":\"1\"}");
			if (method == HttpMethod.POST)
			{
				if (_refuseWrites)
					return new FBResult(string.Empty, "refused");
				_objects[query] = (IDictionary)((IDictionary)Json.Deserialize(fields["object"]))["data"];
				return new FBResult("{\"id\":\"1\"}");
			}
			var found = new List<object>();
			if (_objects.ContainsKey(query))
				found.Add(new Dictionary<string, object> { { "id", "1" }, { "data", _objects[query] } });
			return new FBResult(Json.Serialize(new Dictionary<string, object> { { "data", found } }));
		}

		private static AppController StartMenu()
		{
			TestEngine.Start();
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
			TestEngine.Frames(60);
			EngineHost.Click(Child(options.transform, "_btnFacebook"));
			TestEngine.Frames(2);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>The login button's handler past the connection check, with the pop-up's own result handler.</summary>
		private static void LoginPastTheConnectionCheck(FacebookNeedLoginPopUpController popUp)
		{
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken.AddResponder(
				new Responder<FacebookInitializationCommand>(Handler<Action<FacebookInitializationCommand>>(popUp, "OnFacebookInitializeResult")));
		}

		private static T Handler<T>(object target, string name) where T : Delegate
		{
			return (T)target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(T), target);
		}

		private static void SetLevel(AppModel model, int index, int score, int stars)
		{
			LevelStatisticInfo level = model.Player.Statistic.Levels[index];
			level.Score = score;
			level.LevelStars = stars;
			level.IsLevelUnlocked = true;
		}

		private static GameObject Child(Transform parent, string name)
		{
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
