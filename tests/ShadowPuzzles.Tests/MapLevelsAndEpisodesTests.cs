/*
 * Drives the Map through its level items and pop-ups. StartWithUnlocked prepares a Menu whose
 * levels 0 through lastUnlocked are unlocked, OpenMap taps the Menu's map button, and ClickLevel
 * taps one level item. The tests then assert on the texts and sprites of the pop-ups that open:
 * level info, play, the lives shop, the next-level animation after a win, a level that is not
 * shipped, and the episode gate at index 50 with its timed question and its coin purchase. Indices
 * are zero-based while titles are one-based, so index 50 shows "51". Several tests call
 * StartWithUnlocked again to restart mid-test.
 */
using System.Collections.Generic;
using System.Linq;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Map;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Map.PopUps;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ShadowPuzzles.Tests
{
	/// <summary>On the Map: a level's pop-up, the next level after a win, the episode question and the episode for coins.</summary>
	public sealed class MapLevelsAndEpisodesTests
	{
		/// <summary>The Menu over a saved game whose last unlocked level is the one given, with the Game scene registered too.</summary>
		private static AppModel StartWithUnlocked(int lastUnlocked)
		{
			TestEngine.StartMenu();
			// Registered so that the Play button and the next-level load can switch to the Game
			// scene.
			EngineHost.RegisterScene("Game", typeof(GameSceneController));
			AppModel model = AppModel.Instance;
			// When this flag is left false, the Facebook login prompt opens over the Map on the
			// first visit, as MenuAndMapTests shows.
			model.IsStartConnectToFacebookShowed = true;
			// The bound is inclusive, so lastUnlocked 50 unlocks 51 levels, indices 0 to 50.
			for (int level = 0; level <= lastUnlocked; level++)
				model.Player.Statistic.Levels[level].IsLevelUnlocked = true;
			model.Player.Statistic.LastUnlockedLevel = lastUnlocked;
			return model;
		}

		private static MapSceneController OpenMap()
		{
			TestEngine.Click(Object.FindObjectOfType<MenuSceneController>().View.BtnMap.gameObject);
			return Object.FindObjectOfType<MapSceneController>();
		}

		private static void ClickLevel(MapSceneController map, int level)
		{
			// Taps the item's "_btnLevel" child, then runs 60 frames so the resulting pop-up can
			// open.
			TestEngine.Click(map.MapScroll.GetLevelItemByIndex(level), "_btnLevel", 60);
		}

		private static string TextOf(Component root, string name)
		{
			return TestEngine.Find(root, name).GetComponent<Text>().text;
		}

		[Fact]
		public void ALevelShowsItsStarsNumberScoreAndStepsAndPlayLoadsIt_WithoutLivesTheLivesShopOpens()
		{
			AppModel model = StartWithUnlocked(0);
			// Two stars make the first two star images active and the third inactive on the Map,
			// and show gems ON, ON, OFF in the pop-up.
			model.Player.Statistic.Levels[0].LevelStars = 2;
			MapSceneController map = OpenMap();
			string[] stars = { "_imgStar1", "_imgStar2", "_imgStar3" };
			Assert.Equal(new[] { true, true, false }, stars.Select(star => TestEngine.Find(map.MapScroll.GetLevelItemByIndex(0), star).activeSelf));
			ClickLevel(map, 0);
			LevelInfoPopUpController popUp = Object.FindObjectOfType<LevelInfoPopUpController>();
			Assert.Equal(new[] { "IconGem_ON", "IconGem_ON", "IconGem_OFF" }, stars.Select(star => TestEngine.Find(popUp, star).GetComponent<Image>().sprite.name));
			Assert.Equal("1", TextOf(popUp, "_txtTittle"));
			Assert.Equal("best score 0", TextOf(popUp, "_txtBestScore"));
			Assert.Equal("Complete the level within 2 steps", TextOf(popUp, "_txtDescription"));
			TestEngine.Click(popUp, "_btnPlay");
			Assert.Equal("Game", EngineHost.LoadedScene);
			// Index 0 loads the level file with suffix 0.
			Assert.Equal("Crouser_level_0", model.CurrentLevel.FileName);

			model = StartWithUnlocked(0);
			// With zero lives, a level click opens the lives shop instead of the level's pop-up.
			model.Player.Lives = 0;
			ClickLevel(OpenMap(), 0);
			Assert.NotNull(Object.FindObjectOfType<NeedBuyLivesPopUpController>());
			Assert.Null(Object.FindObjectOfType<LevelInfoPopUpController>());
		}

		[Fact]
		public void AfterAWinTheFairyFliesToTheNextLevelWhichUnlocksAndOpens()
		{
			AppModel model = StartWithUnlocked(0);
			// A win of level 1 as LevelCompletePopUpController and GameFinishLevelState leave it, then its "Next level" load.
			model.Player.Statistic.Levels[0].Score = 600;
			model.Player.Statistic.Levels[0].LevelStars = 3;
			model.Player.Statistic.Levels[1].IsLevelUnlocked = true;
			model.Player.Statistic.LastUnlockedLevel = 1;
			// Setting this flag false is what makes the Map play the fairy's flight to the newly
			// unlocked level.
			model.Player.Statistic.IsLastOpenLevelAnimPlayed = false;
			model.CompleteLevelCount++;
			UIManager.CurrentSceneController.LoadScene<MapSceneController>(1);
			TestEngine.Frames(3);
			MapSceneController map = Object.FindObjectOfType<MapSceneController>();
			Transform fairy = TestEngine.Find(map.View.Fairy, "_fairyAnimation").transform;
			Image level2 = TestEngine.Find(map.MapScroll.GetLevelItemByIndex(1), "_imgLevel").GetComponent<Image>();
			// Right after the load the fairy still sits at index 0 and index 1 shows the closed
			// icon, yet the flag is already set.
			Assert.Equal(map.MapScroll.GetFairyPosForLevel(0), fairy.position);
			Assert.Equal("IconLevel_Close", level2.sprite.name);
			Assert.True(model.Player.Statistic.IsLastOpenLevelAnimPlayed);

			TestEngine.Frames(150);
			// After 150 frames the fairy has reached index 1; positions are compared to 3 decimal
			// places because the movement can stop with float error.
			Assert.Equal(map.MapScroll.GetFairyPosForLevel(1).x, fairy.position.x, 3);
			Assert.Equal(map.MapScroll.GetFairyPosForLevel(1).y, fairy.position.y, 3);
			Assert.Equal("IconLevel_Puzzle1", level2.sprite.name);
			Assert.NotNull(Object.FindObjectOfType<MapLevelOpenEffect>());
			// When the flight ends, the second level's pop-up opens on its own.
			Assert.Equal("2", TextOf(Object.FindObjectOfType<LevelInfoPopUpController>(), "_txtTittle"));
		}

		[Fact]
		public void ALevelThatIsNotShippedOpensItsPopUpAndLogsIt()
		{
			// Index 8, titled "9", has no shipped level data but still opens its pop-up.
			StartWithUnlocked(8);
			List<string> lines = new List<string>();
			// Collects every log message while the click runs; passing null afterwards unregisters
			// the callback so later code is unaffected.
			Application.RegisterLogCallback((condition, stackTrace, type) => lines.Add(condition));
			ClickLevel(OpenMap(), 8);
			Application.RegisterLogCallback(null);
			LevelInfoPopUpController popUp = Object.FindObjectOfType<LevelInfoPopUpController>();
			Assert.Equal("9", TextOf(popUp, "_txtTittle"));
			// With no level data there is no step count, so the description stays empty.
			Assert.Equal("", TextOf(popUp, "_txtDescription"));
			Assert.Contains(lines, line => line.Contains("Level is not shipped"));
		}

		/// <summary>Level 51 clicked on the Map, and its pre-question pop-up tapped away.</summary>
		private static QuestionPopUpController OpenQuestion(out MapSceneController map)
		{
			StartWithUnlocked(50);
			map = OpenMap();
			// Index 50 is the episode gate, so clicking it shows the pre-question pop-up instead
			// of the level's pop-up.
			ClickLevel(map, 50);
			BeforeMathQuestionPopUpController before = Object.FindObjectOfType<BeforeMathQuestionPopUpController>();
			Assert.EndsWith("You will have 25 seconds to reply", TextOf(before, "_txtBeforeText"));
			// The fairy is hidden while the pre-question pop-up is shown and is shown again once
			// it is tapped away.
			Assert.False(map.View.Fairy.gameObject.activeSelf);
			TestEngine.Click(before.gameObject, 60);
			Assert.True(map.View.Fairy.gameObject.activeSelf);
			return Object.FindObjectOfType<QuestionPopUpController>();
		}

		[Fact]
		public void TheRightAnswerUnlocksTheEpisode_AWrongOneOrTheTimeOutOffersToBuyIt()
		{
			MapSceneController map;
			QuestionPopUpController question = OpenQuestion(out map);
			Assert.Equal("Select the correct answer", TextOf(question, "_txtQuestionTittle"));
			Assert.Equal("25", TextOf(question, "_txtTimer"));
			TestEngine.Frames(60);
			// After 60 frames the timer drops by one, so 60 frames count as one second here.
			Assert.Equal("24", TextOf(question, "_txtTimer"));
			Assert.Equal("B: 10", TestEngine.Find(question, "_btnAnswerB").GetComponent<ExtendedButton>().Label.text);
			// Answer B is the one the game accepts as correct.
			TestEngine.Click(question, "_btnAnswerB", 60);
			Assert.Contains(50, AppModel.Instance.Player.LstOfLevelCorrectAnswers);
			CorrectAnswerPopUpController correct = Object.FindObjectOfType<CorrectAnswerPopUpController>();
			Assert.Equal("Episode Cambodia Unlocked!", TextOf(correct, "_txtTittle"));
			TestEngine.Click(correct, "_btnClose", 60);
			Assert.Equal("51", TextOf(Object.FindObjectOfType<LevelInfoPopUpController>(), "_txtTittle"));

			// OpenQuestion restarts from a fresh Menu, so the earlier correct answer does not
			// carry over.
			TestEngine.Click(OpenQuestion(out map), "_btnAnswerA", 60);
			Assert.Contains(50, AppModel.Instance.Player.LstOfLevelWrongAnswers);
			Assert.NotNull(Object.FindObjectOfType<BuyLevelPopUpController>());

			OpenQuestion(out map);
			// The 25-second timer plus one more second of frames, so the time-out has run.
			TestEngine.Frames(25 * 60 + 60);
			Assert.Contains(50, AppModel.Instance.Player.LstOfLevelWrongAnswers);
			Assert.NotNull(Object.FindObjectOfType<BuyLevelPopUpController>());
		}

		[Fact]
		public void TheEpisodeCosts35CoinsAndThenOpens_WithFewerCoinsTheCoinShopOpens()
		{
			AppModel model = StartWithUnlocked(50);
			// With a wrong answer already recorded, the click opens the buy pop-up directly,
			// without the question.
			model.Player.LstOfLevelWrongAnswers.Add(50);
			// One coin short of the 35 the episode costs.
			model.Player.Coins = 34;
			MapSceneController map = OpenMap();
			ClickLevel(map, 50);
			BuyLevelPopUpController buy = Object.FindObjectOfType<BuyLevelPopUpController>();
			Assert.Equal("Unlock Episode Cambodia!", TextOf(buy, "_txtTittle"));
			TestEngine.Click(buy, "_btnBuy", 60);
			Assert.NotNull(Object.FindObjectOfType<BuyGameCoinsPopUpController>());
			// The buy pop-up stays open beneath the coin shop, and no coins are taken.
			Assert.True(buy != null);
			Assert.Equal(34, model.Player.Coins);

			model = StartWithUnlocked(50);
			model.Player.LstOfLevelWrongAnswers.Add(50);
			ClickLevel(OpenMap(), 50);
			TestEngine.Click(Object.FindObjectOfType<BuyLevelPopUpController>(), "_btnBuy", 60);
			// The fresh save's 50 coins minus 35 leave 15.
			Assert.Equal(15, model.Player.Coins);
			Assert.Equal(new[] { 50 }, model.Player.LstOfLevelCorrectAnswers);
			// Buying moves index 50 from the wrong-answer list to the correct-answer list.
			Assert.Empty(model.Player.LstOfLevelWrongAnswers);
			Assert.Equal("51", TextOf(Object.FindObjectOfType<LevelInfoPopUpController>(), "_txtTittle"));
		}
	}
}
