/*
 * Drives the Pipe, Crouser and Mozaik level editors and the troubles list through the controls a
 * designer uses, sending presses, drags, slider presses and typing through EngineHost and running
 * frames through TestEngine, then checks the level model each editor builds. Every test starts a
 * fresh engine with all scenes registered; StartEditor also sets the model's level number to 3
 * before the editor loads. Screen points come from world positions, with the camera taken to sit
 * at the origin at one unit per pixel. A mixed level is checked by replaying its recorded solution
 * on tile positions alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.EditorAddLevelTroubles;
using ShadowPuzzles.UI.EditorCrouse;
using ShadowPuzzles.UI.EditorMozaik;
using ShadowPuzzles.UI.EditorMozaik.Components;
using ShadowPuzzles.UI.EditorPipe;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using ShadowPuzzles.UI.Game.PopUps;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.Menu.Components;
using ShadowPuzzles.UI.PopUps;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ShadowPuzzles.Tests
{
	/// <summary>The level editors, opened as a designer does, through their own controls.</summary>
	public sealed class EditorTests
	{
		/// <summary>Every scene registered as the Player does; a saved game already holds the level number.</summary>
		private static void StartScenes()
		{
			TestEngine.Start();
			// Every type in the game's assembly that carries UISceneNameAttribute is registered
			// under that name, so EngineHost.LoadScene can build the scene from its name.
			foreach (Type type in typeof(AppController).Assembly.GetTypes())
			{
				foreach (UISceneNameAttribute attribute in type.GetCustomAttributes(typeof(UISceneNameAttribute), false))
					EngineHost.RegisterScene(attribute.Name, type);
			}
		}

		private static T StartEditor<T>(string scene) where T : Component
		{
			StartScenes();
			// StartApp builds the model first; the level number is set on it before the editor
			// scene loads, so the editor starts on it.
			TestEngine.StartApp().Model.LevelNumberInLocation = 3;
			return Load<T>(scene);
		}

		private static T Load<T>(string scene) where T : Component
		{
			EngineHost.LoadScene(scene);
			// Ten frames let the scene build and its controllers start; FindObjectOfType sees
			// active objects only, so a controller that is still inactive gives null.
			TestEngine.Frames(10);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>The screen point over a world position (the camera at the origin, one unit to a pixel).</summary>
		private static Vector2 OnScreen(Vector3 world)
		{
			// With the 1280 x 720 landscape screen, world (0, 0) maps to (640, 360) and world
			// (-100, 50) to (540, 410).
			return new Vector2(world.x + Screen.width / 2f, world.y + Screen.height / 2f);
		}

		private static void Drag(Component target, Vector3 fromWorld, Vector3 toWorld)
		{
			// Press, drag and release all go to the same object, the drag and release at the
			// target point; five frames let the editor react.
			EngineHost.Press(target.gameObject, OnScreen(fromWorld));
			EngineHost.Drag(target.gameObject, OnScreen(toWorld));
			EngineHost.Release(target.gameObject, OnScreen(toWorld));
			TestEngine.Frames(5);
		}

		/// <summary>A press on the slider where its value lies (160 units wide).</summary>
		private static void Slide(Slider slider, int value)
		{
			// Fraction of the range: value 4 on a 2 to 6 slider gives 0.5.
			float along = (value - slider.minValue) / (slider.maxValue - slider.minValue);
			// Offset from the slider's centre over the 160-unit width Slider.OnDrag falls back to;
			// the extra half unit lifts the pressed value just above the target, 4.0125 for 4 on a
			// 2 to 6 range.
			Vector2 point = OnScreen(slider.transform.position + new Vector3((along - 0.5f) * 160f + 0.5f, 0f, 0f));
			EngineHost.Press(slider.gameObject, point);
			EngineHost.Release(slider.gameObject, point);
			TestEngine.Frames(5);
		}

		private static void Type(Component field, string text)
		{
			EngineHost.Type(field.gameObject, text);
			TestEngine.Frames(2);
		}

		private static void PaintPipe(EditorPipeSceneController editor, int type, params int[] cells)
		{
			// Picks the tile type to paint from the palette; cells then holds x, y pairs, so
			// (editor, 6, 1, 1, 2, 1) paints (1, 1) and (2, 1), and an odd count reads past the
			// array's end.
			TestEngine.Click(editor.View.LstDrawingElements[type].gameObject, 2);
			for (int i = 0; i < cells.Length; i += 2)
			{
				Vector2 point = OnScreen(FieldController.Instance.GetPosForElement(new PositionInField(cells[i], cells[i + 1])));
				// Each cell is pressed and released on the editor's input adapter, at the screen
				// point over that cell's world position.
				EngineHost.Press(editor.View.InputAdapter.gameObject, point);
				EngineHost.Release(editor.View.InputAdapter.gameObject, point);
				TestEngine.Frames(2);
			}
		}

		/// <summary>Swaps each tile the solution names with the gap's tile, from the shuffled start: they end on the drawn layout.</summary>
		private static void AssertSolutionLeadsToTheWinningLayout(LevelInfo level, PositionInField gap, PositionInField finalGap)
		{
			// positions[i] is the cell of element i, starting from its stored, shuffled Position;
			// the gap is one of these elements.
			PositionInField[] positions = level.LstPuzzleElements.Select(element => element.Position).ToArray();
			foreach (PositionInField step in level.LstSolutionSteps)
			{
				// The tile's index is found before the gap's entry is moved onto step, since
				// afterwards IndexOf(step) would find the gap element; a step naming no element
				// gives -1 and throws.
				int tile = Array.IndexOf(positions, step);
				positions[Array.IndexOf(positions, gap)] = step;
				positions[tile] = gap;
				// Worked example: gap (0, 0) and step (1, 0) move the tile at (1, 0) to (0, 0) and
				// the gap to (1, 0).
				gap = step;
			}
			// After all steps the gap must sit on its final cell and each element on its winning
			// cell, in element order.
			Assert.Equal(finalGap, gap);
			Assert.Equal(level.LstPuzzleWinnerPos, positions);
		}

		[Fact]
		public void TheMenuKeepsItsEditorButtonsHidden_ItsLevelListOpensTheChosenEditorForTheChosenLevel()
		{
			StartScenes();
			MenuSceneController menu = Load<MenuSceneController>("Menu");
			Assert.False(menu.View.BtnPipeEditor.gameObject.activeInHierarchy);
			Assert.False(menu.View.BtnMozaikEditor.gameObject.activeInHierarchy);

			// What the hidden button would do, through the Menu's own ready state.
			menu.View.BtnPipeEditor.onClick.Invoke();
			TestEngine.Frames(2);
			// The third level button, index 2, opens level number 2 in the Pipe editor.
			MenuLevelView third = menu.View.LstOfButtonLevels[2];
			Assert.True(third.gameObject.activeInHierarchy);
			TestEngine.Click(third, "_btnLevel");
			Assert.Equal("EditorPipe", EngineHost.LoadedScene);
			Assert.Equal(2, UnityEngine.Object.FindObjectOfType<EditorPipeSceneController>().Model.Level.LevelNumber);
		}

		[Fact]
		public void APipeLevelIsPaintedWithAMovedGap_MixNeedsTwoSources_ThenFindsAShuffledStartAndItsSolution_ClearFieldEmptiesIt()
		{
			EditorPipeSceneController editor = StartEditor<EditorPipeSceneController>("EditorPipe");
			// One tile of type 3 at (0, 1): with it alone the mix stops with this message.
			PaintPipe(editor, 3, 0, 1);
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject);
			Assert.Equal("Need at least two source in field", editor.View.TxtEditorState.text);

			// Dragging the gap from (0, 0) to (4, 0) sets where it must end, EmptyElementFinalPos.
			Drag(editor.View.EmptyElement, FieldController.Instance.GetPosForElement(new PositionInField(0, 0)), FieldController.Instance.GetPosForElement(new PositionInField(4, 0)));
			PaintPipe(editor, 1, 4, 1);
			PaintPipe(editor, 6, 1, 1, 2, 1, 3, 1);
			// Row 1 now reads 3, 6, 6, 6, 1 from x = 0 to 4, and rows 0 and 2 hold type 9 on x = 0
			// to 3.
			PaintPipe(editor, 9, 0, 0, 1, 0, 2, 0, 3, 0, 0, 2, 1, 2, 2, 2, 3, 2);
			// The typed 10 becomes StepsToResolve, and the mix below records exactly that many
			// solution steps.
			Type(editor.View.InptNeedStepForResolve, "10");
			PipeLevelInfo level = editor.Model.Level;
			Assert.Equal(new PositionInField(4, 0), level.EmptyElementFinalPos);
			Assert.Equal(10, level.StepsToResolve);

			// Sixty frames let the mix finish; the mixed level is the very instance the app model
			// holds as CurrentLevel.
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 60);
			Assert.True(level.IsLevelHaveSolution);
			Assert.Equal(10, level.LstSolutionSteps.Count);
			Assert.Same(level, AppModel.Instance.CurrentLevel);
			AssertSolutionLeadsToTheWinningLayout(level, level.EmptyElementPos, level.EmptyElementFinalPos);

			// Clear field hands every tile type 0 again: Play is off and no source is left.
			TestEngine.Click(editor.View.BtnClearField.gameObject);
			Assert.False(editor.View.BtnPlay.interactable);
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject);
			Assert.Equal("Need at least two source in field", editor.View.TxtEditorState.text);
		}

		[Fact]
		public void ACrouserLevelIsSizedAndRecolouredRowByRow_ItsCursorPopUpOpensAtTheLevelsType_MixFindsASolution_AgainWithTheSameColours()
		{
			EditorCrouseSceneController editor = StartEditor<EditorCrouseSceneController>("EditorCrouse");
			TestEngine.Click(editor.View.TglIsVerticalGate.gameObject);
			Slide(editor.View.SldrFieldWidth, 5);
			Slide(editor.View.SldrFieldHeight, 3);
			CrouserLevelInfo level = editor.Model;
			Assert.True(level.IsVerticalGatesType);
			Assert.Equal(15, level.LstPuzzleElements.Count);

			// Row 1 takes the next colour: each row still holds its gates' colour alone.
			TestEngine.Click(editor.View.LstColorPalette[1].gameObject);
			// Rows are counted from the smallest Y; each row's elements are checked against gate
			// row * 2, so row 1 against gate 2.
			int top = level.LstPuzzleElements.Min(element => element.Position.Y);
			for (int row = 0; row < 3; row++)
				Assert.All(level.LstPuzzleElements.Where(element => element.Position.Y == top + row), element => Assert.Equal(level.LstPuzzleGates[row * 2].Type, element.Type));

			TestEngine.Click(editor.View.BtnChangeNavigatorType.gameObject);
			GameChangeCrouserTypePopUpController popUp = UnityEngine.Object.FindObjectOfType<GameChangeCrouserTypePopUpController>();
			// The pop-up's WithoutUpLeft button picks the type and _btnSelect applies it;
			// reopening shows the level's type as the pop-up's Result.
			TestEngine.Click(popUp, "BtnWithoutUpLeft");
			TestEngine.Click(popUp, "_btnSelect", 30);
			Assert.Equal(CrouserType.WithoutUpLeft, level.Crouser);
			TestEngine.Click(editor.View.BtnChangeNavigatorType.gameObject);
			Assert.Equal(CrouserType.WithoutUpLeft, UnityEngine.Object.FindObjectOfType<GameChangeCrouserTypePopUpController>().Result);
			TestEngine.Click(UnityEngine.Object.FindObjectOfType<GameChangeCrouserTypePopUpController>(), "_btnClose", 30);

			// No step count is typed in this test, yet the solution has ten steps.
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 60);
			Assert.True(level.IsLevelHaveSolution);
			Assert.Equal(10, level.LstSolutionSteps.Count);

			// Mix again keeps the chosen colours; a new layout drops the solution.
			int[] colours = level.LstPuzzleGates.Select(gate => gate.Type).ToArray();
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 60);
			Assert.Equal(colours, level.LstPuzzleGates.Select(gate => gate.Type));
			Assert.True(level.IsLevelHaveSolution);
			// Switching back to horizontal gates lays the level out anew, which drops the solution
			// and turns Play off.
			TestEngine.Click(editor.View.TglIsVerticalGate.gameObject);
			Assert.False(level.IsLevelHaveSolution);
			Assert.False(editor.View.BtnPlay.interactable);
		}

		[Fact]
		public void OverAPipeLevelAMozaikLevelIsSizedWithAMovedGap_MixFindsAShuffledStartAndItsSolution_AgainWithTheSameGap_APickedPictureIsTheLevels_AMixThatGivesUpTurnsPlayOff()
		{
			// The level last played or edited is a Pipe one: the Mozaik editor starts a level of its own.
			StartScenes();
			AppModel model = TestEngine.StartApp().Model;
			model.LevelNumberInLocation = 3;
			// A Pipe level with one tile stands as the current level; the Mozaik editor replaces
			// it with a MozaikLevelInfo.
			model.CurrentLevel = new PipeLevelInfo(3);
			model.CurrentLevel.LstPuzzleElements.Add(new PuzzleElementInfo(new PositionInField(0, 0), 1));
			EditorMozaikSceneController editor = Load<EditorMozaikSceneController>("EditorMozaik");
			Assert.IsType<MozaikLevelInfo>(model.CurrentLevel);
			// Size 4 gives a 4 x 4 field of 16 elements; the gap is then dragged from (0, 0) to
			// (3, 3).
			Slide(editor.View.SldrFieldSize, 4);
			MozaikFieldController field = MozaikFieldController.Instance;
			Drag(editor.View.EmptyElement, field.GetPosForElement(new PositionInField(0, 0)), field.GetPosForElement(new PositionInField(3, 3)));
			MozaikLevelInfo level = editor.Model;
			Assert.Equal(16, level.LstPuzzleElements.Count);
			Assert.Equal(new PositionInField(3, 3), level.EmptyElementFinalPos);

			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 30);
			Assert.True(level.IsLevelHaveSolution);
			AssertSolutionLeadsToTheWinningLayout(level, level.EmptyElementPos, level.EmptyElementFinalPos);

			// Mixing again keeps the designed gap.
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 30);
			Assert.Equal(new PositionInField(3, 3), level.EmptyElementFinalPos);
			AssertSolutionLeadsToTheWinningLayout(level, level.EmptyElementPos, level.EmptyElementFinalPos);

			// The picture picker lists the mosaic pictures; the one picked is the level's.
			TestEngine.Click(editor.View.BtnChangePuzzleSprite.gameObject);
			EditorMozaikPictureItem picture = UnityEngine.Object.FindObjectsOfType<EditorMozaikPictureItem>().Single(item => item.ItemSpriteName == MozaikPictureAtlas.peru_2);
			TestEngine.Click(picture, "_btnChoseImg");
			Assert.Equal(MozaikPictureAtlas.peru_2, level.SpriteName);

			// Sixteen freezes at one step on fifteen tiles: the mix gives up, and Play is off again.
			for (int i = 0; i < 16; i++)
				level.LstTroubles.Add(new TroubleFreezeElementInfo { StepForAction = 5, DurationInStep = 1 });
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 30);
			Assert.StartsWith("Could not resolve level!", editor.View.TxtEditorState.text);
			Assert.False(level.IsLevelHaveSolution);
			Assert.False(editor.View.BtnPlay.interactable);
		}

		[Fact]
		public void TroublesOfEachMozaikKindAreScheduled_OneDeleted_MixPlacesTheRest_AndThePlayedLevelShowsThem()
		{
			EditorMozaikSceneController editor = StartEditor<EditorMozaikSceneController>("EditorMozaik");
			Slide(editor.View.SldrFieldSize, 4);
			Type(editor.View.InptNeedStepForResolve, "10");
			TestEngine.Click(editor.View.BtnAddTroubles.gameObject);
			EditorLevelTroublesSceneController troubles = UnityEngine.Object.FindObjectOfType<EditorLevelTroublesSceneController>();
			// Steps are entered out of order, 3, 1, 7, 5, and the list keeps them sorted by
			// StepForAction.
			int[] steps = { 3, 1, 7, 5 };
			for (int kind = 0; kind < 4; kind++)
			{
				TestEngine.Click(troubles.View.BtnAddNewTrouble.gameObject);
				// The kind-th "_btnItem" button, in the order FindObjectsOfType returns them,
				// picks this trouble kind.
				TestEngine.Click(UnityEngine.Object.FindObjectsOfType<Button>().Where(button => button.name == "_btnItem").ElementAt(kind).gameObject);
				// The creator panel is the first active behaviour under the view whose name starts
				// with "Creator".
				Component creator = troubles.View.gameObject.GetComponentsInChildren<MonoBehaviour>(false).First(behaviour => behaviour.name.StartsWith("Creator"));
				Type(TestEngine.Find(creator, "_inptStepForAction").GetComponent<InputField>(), steps[kind].ToString());
				if (TestEngine.Find(creator, "_inptStepDuration") != null)
					Type(TestEngine.Find(creator, "_inptStepDuration").GetComponent<InputField>(), "2");
				TestEngine.Click(creator, "_btnSave");
			}
			Assert.Equal(new[] { 1, 3, 5, 7 }, troubles.Model.LstTroubles.Select(trouble => trouble.StepForAction));
			// Deletes the fourth row of the list; the three kinds left are then checked in step
			// order.
			TestEngine.Click(TestEngine.Find(troubles, "_mgList").transform.GetChild(3).gameObject.GetComponentsInChildren<Button>(false).First(button => button.name == "_btnDelete").gameObject);
			Assert.Equal(new[] { TroubleType.Swap_Elements, TroubleType.Freeze_Elements, TroubleType.Change_Empty_Element }, troubles.Model.LstTroubles.Select(trouble => trouble.Type));

			TestEngine.Click(troubles.View.BtnToEditor.gameObject);
			editor = UnityEngine.Object.FindObjectOfType<EditorMozaikSceneController>();
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 30);
			LevelInfo level = editor.Model;
			Assert.True(level.IsLevelHaveSolution);
			// Index 1 holds the freeze, to which the mix gave a target element.
			Assert.True(((TroubleFreezeElementInfo)level.LstTroubles[1]).TargetElementIndex >= 0);

			// The recorded solution, tapped in the Game with each trouble's message closed, wins the level.
			TestEngine.Click(editor.View.BtnPlay.gameObject, 120);
			var messages = new List<string>();
			foreach (PositionInField step in level.LstSolutionSteps)
			{
				// Each step taps the element at that cell in the Game; 300 frames cover its move
				// and any trouble that fires.
				TestEngine.Click(FieldController.Instance.GetElementByPos(step).gameObject, 300);
				// Every message pop-up that is up after a tap is read and closed in turn, until
				// none is found.
				for (MessagePopUpController message; (message = UnityEngine.Object.FindObjectOfType<MessagePopUpController>()) != null; )
				{
					messages.Add(TestEngine.Find(message, "_txtMessage").GetComponent<Text>().text);
					TestEngine.Click(message, "_btnClose", 300);
				}
			}
			TestEngine.Frames(240);
			// One message per remaining trouble, in step order, and the level-complete pop-up
			// shows after 240 more frames.
			Assert.Equal(new[] { "Shadow will swap two puzzle elements", "Shadow will freeze puzzle element in a certain number of steps. You can not move this element", "Shadow will change missing mozaik element" }, messages);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<LevelCompletePopUpController>());
		}

		[Fact]
		public void ACrouserMixThrowsABallOutAtItsStep_AndAMixThatCannotPlaceItsTroublesLeavesTheDrawnLayout()
		{
			EditorCrouseSceneController editor = StartEditor<EditorCrouseSceneController>("EditorCrouse");
			TroubleThrowElementFromFieldInfo throwOut = new TroubleThrowElementFromFieldInfo { StepForAction = 5 };
			editor.Model.LstTroubles.Add(throwOut);
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 60);
			Assert.True(editor.Model.IsLevelHaveSolution);
			// The mix chose which element the throw at step 5 removes.
			Assert.True(throwOut.TargetElementIndex >= 0);

			// Five freezes at once on the four balls of a 2 x 2 level: no attempt can place them all.
			Slide(editor.View.SldrFieldWidth, 2);
			Slide(editor.View.SldrFieldHeight, 2);
			CrouserLevelInfo level = editor.Model;
			level.LstTroubles.Clear();
			for (int i = 0; i < 5; i++)
				level.LstTroubles.Add(new TroubleFreezeElementInfo { StepForAction = 12, DurationInStep = 1 });
			var drawn = level.LstPuzzleElements.Select(element => element.Position).ToList();
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 240);
			Assert.StartsWith("Could not resolve level!", editor.View.TxtEditorState.text);
			Assert.Equal(drawn, level.LstPuzzleElements.Select(element => element.Position));
		}

		[Fact]
		public void PlayStartsTheGameSceneWithTheEditedLevel()
		{
			EditorMozaikSceneController editor = StartEditor<EditorMozaikSceneController>("EditorMozaik");
			Type(editor.View.InptNeedStepForResolve, "10");
			TestEngine.Click(editor.View.BtnMixPuzzles.gameObject, 30);
			MozaikLevelInfo level = editor.Model;
			TestEngine.Click(editor.View.BtnPlay.gameObject, 30);

			Assert.Equal("Game", EngineHost.LoadedScene);
			GameModel game = UnityEngine.Object.FindObjectOfType<GameSceneController>().Model;
			Assert.Equal(GameType.Mozaik, game.GameType);
			Assert.Equal(level.LstSolutionSteps, game.CurrentLevel.LstSolutionSteps);
			Assert.Equal(level.FileName, game.CurrentLevel.FileName);
			// With no size chosen in this test, the Game field holds four elements.
			Assert.Equal(4, FieldController.Instance.LstPuzzlesElements.Count);
		}
	}
}
