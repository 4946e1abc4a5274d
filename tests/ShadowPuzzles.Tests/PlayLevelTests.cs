/*
 * Plays shipped levels end to end through the menu, map and level pop-up, driving the game with
 * clicks, presses, drags and frame advances. OpenLevel prepares each test: it saves a default
 * model, edits model.json so the chosen level and every one before it are unlocked, then clicks
 * through Menu, Map and Play into the Game scene. Tests then assert on text labels found by child
 * name, on element positions in the field, and on the saved model after a win or loss. Level
 * indices are zero-based, so OpenLevel(5) opens the level whose label reads "6".
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements.Commands;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Map.PopUps;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.PopUps;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ShadowPuzzles.Tests
{
	/// <summary>Shipped levels opened from the Map and played with the game's own input.</summary>
	public sealed class PlayLevelTests
	{
		[Fact]
		public void Level1_TheTutorialLeadsTapDragTap_TheDraggedCursorsBallsBlink_TheWinScoresSavesUnlocksAndNextGoesToTheMap()
		{
			// Index 0 is the level this test calls Level 1.
			GameSceneController game = OpenLevel(0);
			GameObject joystick = game.CrouseNavigator.View.Joystick.gameObject;
			Assert.Equal("Tap to rotate the balls to match the same color in a line", TutorialText(game));
			Assert.Equal("2", StepsLeft(game));

			// A plain tap on the joystick costs a step: 2 becomes 1.
			TestEngine.Click(joystick, 60);
			Assert.Equal("1", StepsLeft(game));
			Assert.Equal("Drag the cursor to the other balls to rotate", TutorialText(game));

			// One cell to the right: the cursor follows the finger, then snaps on release; a drag is no step.
			EngineHost.Press(joystick, new Vector2(640, 360));
			TestEngine.Frames(2);
			EngineHost.Drag(joystick, new Vector2(700, 360));
			TestEngine.Frames(2);
			// The finger ends 156 pixels right of where it pressed (796 - 640); after release the
			// upper-left anchor sits at (3, 3) and the count is still 1.
			EngineHost.Drag(joystick, new Vector2(796, 360));
			TestEngine.Frames(60);
			EngineHost.Release(joystick, new Vector2(796, 360));
			TestEngine.Frames(30);
			Assert.Equal(new PositionInField(3, 3), game.CrouseNavigator.Model.PositionOfUpperLeftAncor);
			Assert.Equal("1", StepsLeft(game));
			// The balls under the cursor blink, and each blink ends once it has faded out.
			Assert.Contains(FieldController.Instance.LstPuzzlesElements, element => ((CrousePuzzleElementView)element.View).ImgBlick.color.a > 0f);

			// This tap spends the last step; by the next assertions every blink command is gone
			// and the win pop-up is open.
			TestEngine.Click(joystick, 240);
			Assert.Empty(Object.FindObjectsOfType<BlickElementAnimCommand>());
			LevelCompletePopUpController complete = Object.FindObjectOfType<LevelCompletePopUpController>();
			Assert.Equal("Score: 300", Label(complete, "_txtScore"));
			Assert.Equal("IconGem_ON", TestEngine.Find(complete, "_imgStar3").GetComponent<Image>().sprite.name);
			// Loading from the documents file, not AppModel.Instance, shows the win was written to
			// disk.
			AppModel saved = Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME);
			Assert.Equal(300, saved.Player.Statistic.Levels[0].Score);
			Assert.Equal(3, saved.Player.Statistic.Levels[0].LevelStars);
			// LastUnlockedLevel is zero-based too: 1 is the second level, whose entry is checked
			// next.
			Assert.Equal(1, saved.Player.Statistic.LastUnlockedLevel);
			Assert.True(saved.Player.Statistic.Levels[1].IsLevelUnlocked);

			TestEngine.Click(complete, "_btnToNextLevel", 120);
			Assert.Equal("Map", EngineHost.LoadedScene);
		}

		[Fact]
		public void Level5_EachTapSlidesAPipeIntoTheGapAndCountsAStep_TheSolutionFloodsThePipesAndWins()
		{
			GameSceneController game = OpenLevel(4);
			Assert.Equal("3", StepsLeft(game));
			// The tap on (3, 4) leaves the count at 3, so it spent no step; the tap on (3, 2)
			// spends one.
			Tap(new PositionInField(3, 4));
			Assert.Equal("3", StepsLeft(game));

			Tap(new PositionInField(3, 2));
			Assert.Equal("2", StepsLeft(game));
			// The tapped cell becomes the empty cell, and the next taps, (2, 2) then (2, 3), each
			// start next to the cell just emptied.
			Assert.Equal(new PositionInField(3, 2), game.FingerNavigator.EmptyElementPos);
			Tap(new PositionInField(2, 2));
			Tap(new PositionInField(2, 3));
			TestEngine.Frames(120);

			Assert.NotNull(Object.FindObjectOfType<LevelCompletePopUpController>());
			// Type 0 pipes and pipes outside the field are skipped; every other pipe must have a
			// water level of exactly 1.
			Assert.All(FieldController.Instance.LstPuzzlesElements.Where(pipe => pipe.Type != 0 && pipe.Position != PositionInField.OutsidePos),
				pipe => Assert.Equal(1f, ((PipePuzzleElementView)pipe.View).WaterLevel));
		}

		[Fact]
		public void Level8_TheTutorialShowsTheFreePicture_TheSolutionRebuildsItWithThePanelTileAndWins()
		{
			GameSceneController game = OpenLevel(7);
			Assert.Equal("The image is mixed up. Tap to see the full image", TutorialText(game));
			// Opening and closing the full picture spends no step, as the count of 4 afterwards
			// shows.
			TestEngine.Click(game.View.BtnShowMozaik.gameObject);
			Assert.True(game.View.MozaikFullImage.gameObject.activeInHierarchy);
			TestEngine.Click(game.View.MozaikFullImage.gameObject);
			Assert.False(game.View.MozaikFullImage.gameObject.activeInHierarchy);
			Assert.Equal("4", StepsLeft(game));

			foreach (PositionInField step in new[] { new PositionInField(1, 2), new PositionInField(0, 2), new PositionInField(0, 1), new PositionInField(0, 0) })
				Tap(step);
			Assert.Equal("0", StepsLeft(game));
			TestEngine.Frames(120);

			Assert.NotNull(Object.FindObjectOfType<LevelCompletePopUpController>());
			// Exactly one tile has type 0, and it ends on (0, 0), the last cell tapped.
			Assert.Equal(new PositionInField(0, 0), FieldController.Instance.LstPuzzlesElements.Single(tile => tile.Type == 0).Position);
		}

		[Fact]
		public void Level6_OutOfStepsRefusingExtraStepsLoses_RestartCostsALifeAndReloads_PauseExitSureExitLosesToTheMap()
		{
			GameSceneController game = OpenLevel(5);
			// Three back-and-forth pairs spend all six steps without solving, which opens the
			// extra-steps offer.
			for (int i = 0; i < 3; i++)
			{
				Tap(new PositionInField(3, 2));
				Tap(new PositionInField(3, 1));
			}
			BuyAditionalStepsPopUpController extra = Object.FindObjectOfType<BuyAditionalStepsPopUpController>();
			Assert.Equal("+ 2 Steps", Label(extra, "_txtBuyTittle"));
			// Closing the offer instead of buying leads to the lose pop-up.
			TestEngine.Click(extra, "_btnClose", 90);

			GameLoseLevelPopUpController lose = Object.FindObjectOfType<GameLoseLevelPopUpController>();
			Assert.Equal("6", Label(lose, "_txtLevelNumber"));
			// The out-of-steps text shows on this loss but not on the loss reached through Exit
			// below.
			Assert.True(TestEngine.Find(lose, "_txtOutOfStep").activeSelf);
			TestEngine.Click(lose, "_btnRestart", 60);
			Assert.Equal("Game", EngineHost.LoadedScene);
			// Lives read 4 after the restart and 3 after the later exit, one fewer each time.
			Assert.Equal(4, AppModel.Instance.Player.Lives);
			// Restart loads the scene again, so the controller is looked up anew; the count is
			// back at 6.
			game = Object.FindObjectOfType<GameSceneController>();
			Assert.Equal("6", StepsLeft(game));

			TestEngine.Click(game.View.BtnPause.gameObject);
			TestEngine.Click(Object.FindObjectOfType<GamePausedPopUpController>(), "_btnExit");
			TestEngine.Click(Object.FindObjectOfType<AreYouSureWantToExitPopUpController>(), "_btnExit");
			lose = Object.FindObjectOfType<GameLoseLevelPopUpController>();
			Assert.False(TestEngine.Find(lose, "_txtOutOfStep").activeSelf);
			TestEngine.Click(lose, "_btnExit", 60);
			Assert.Equal("Map", EngineHost.LoadedScene);
			Assert.Equal(3, AppModel.Instance.Player.Lives);
		}

		[Fact]
		public void Level7_TheFirstFreezeIsExplained_ThenFreezesItsPipeAtStep2AndThawsItAtStep4()
		{
			GameSceneController game = OpenLevel(6);
			Assert.True(game.Demon.gameObject.activeSelf);
			// Index 26 in the field list is the pipe that gets frozen, which ties the test to this
			// level's layout.
			PuzzleElementController frozen = FieldController.Instance.LstPuzzlesElements[26];
			PositionInField[] solution = { new PositionInField(3, 1), new PositionInField(2, 1), new PositionInField(2, 2), new PositionInField(3, 2), new PositionInField(3, 3), new PositionInField(4, 3) };

			Tap(solution[0]);
			Tap(solution[1]);
			// The freeze is explained in a message after the second step; the pipe can still move
			// until the message closes.
			MessagePopUpController message = Object.FindObjectOfType<MessagePopUpController>();
			Assert.Equal("Shadow will freeze puzzle element in a certain number of steps. You can not move this element", Label(message, "_txtMessage"));
			Assert.True(frozen.CanMoveElement);
			TestEngine.Click(message, "_btnClose", 180);
			Assert.False(frozen.CanMoveElement);
			Assert.True(frozen.View.IceElement.activeSelf);
			// The trouble type is stored in the player's statistic once its explanation has been
			// shown.
			Assert.Contains(TroubleType.Freeze_Elements, AppModel.Instance.Player.Statistic.ShowedTutorialTroubles);

			Tap(solution[2]);
			// Still frozen after step 3; after step 4 and its frames the pipe moves again and its
			// ice is hidden.
			Assert.False(frozen.CanMoveElement);
			Tap(solution[3]);
			TestEngine.Frames(120);
			Assert.True(frozen.CanMoveElement);
			Assert.False(frozen.View.IceElement.activeSelf);

			Tap(solution[4]);
			Tap(solution[5]);
			TestEngine.Frames(240);
			Assert.Equal("Score: 400", Label(Object.FindObjectOfType<LevelCompletePopUpController>(), "_txtScore"));
		}

		/// <summary>A saved game that has reached the level (edited in model.json), the Map, the level's pop-up, Play.</summary>
		private static GameSceneController OpenLevel(int level)
		{
			// Starting the app once and saving gives a model.json to edit before the menu loads
			// it.
			string documents = TestEngine.Start();
			TestEngine.StartApp().Model.Save();
			string path = Path.Combine(documents, "model.json");
			JObject save = JObject.Parse(File.ReadAllText(path));
			// Statistic is stored under its auto-property backing field name, so the key must
			// match that name exactly.
			JToken statistic = save["Player"]["<Statistic>k__BackingField"];
			statistic["LastUnlockedLevel"] = level;
			statistic["IsLastOpenLevelAnimPlayed"] = true;
			// The bound is inclusive: for level 4, entries 0 to 4, five in all, are unlocked.
			for (int i = 0; i <= level; i++)
				statistic["Levels"][i]["IsLevelUnlocked"] = true;
			save["IsStartConnectToFacebookShowed"] = true;
			File.WriteAllText(path, save.ToString());

			// StartMenu loads the edited save from the same documents folder; the Game scene is
			// registered so Play can load it.
			TestEngine.StartMenu(documents);
			EngineHost.RegisterScene("Game", typeof(GameSceneController));
			TestEngine.Click(Object.FindObjectOfType<MenuSceneController>().View.BtnMap.gameObject);
			// Single fails unless exactly one map button has this zero-based number.
			TestEngine.Click(Object.FindObjectsOfType<MapLevelView>().Single(view => view.Model.Number == level), "_btnLevel");
			TestEngine.Click(Object.FindObjectOfType<LevelInfoPopUpController>(), "_btnPlay", 60);
			Assert.Equal("Game", EngineHost.LoadedScene);
			return Object.FindObjectOfType<GameSceneController>();
		}

		/// <summary>A tap on the piece at that cell, then the slide and the step summary.</summary>
		private static void Tap(PositionInField cell)
		{
			// The element is looked up at the cell each time, so after slides the same cell can
			// yield a different piece.
			TestEngine.Click(FieldController.Instance.GetElementByPos(cell).gameObject, 60);
		}

		private static string Label(Component root, string name)
		{
			// The child is found by name under root and read through its Text component.
			return TestEngine.Find(root, name).GetComponent<Text>().text;
		}

		private static string StepsLeft(GameSceneController game)
		{
			return Label(game.View, "_txtStepsLeft");
		}

		private static string TutorialText(GameSceneController game)
		{
			return Label(game.View.TrnsTutorialElement, "_txtMessage");
		}
	}
}
