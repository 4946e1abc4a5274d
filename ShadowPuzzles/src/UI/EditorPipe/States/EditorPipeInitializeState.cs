/*
 * Sets up the pipe editor when the scene opens. It marks the game type as Pipe and resets the
 * field. It then reuses the current Pipe level, or makes a blank one, and wraps it in the editor
 * model. Next it builds the brush palette and then one field element per level element, in level
 * order. The view gets the model only after the palette exists, and the field is built before the
 * finish layout is shown, because that step indexes the field list against the level lists.
 * Control then passes to the ready state.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorPipe.States
{
    internal class EditorPipeInitializeState : EditorPipeState
    {
        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            AppModel.Instance.CurrentGameType = GameType.Pipe;
            
            FieldController.Instance.ReInitField(false);

            CreateModel();
            CreateDrawingPanel();

            View.Model = Model;

            CreatePuzzleField();
            Model.SetChanged();
            ShowPuzzleInEnd();

            Controller.StateMachine.ApplyState<EditorPipeReadyState>();
        }

        private void CreateDrawingPanel()
        {
            // Palette cells start one row past the last field row. Example: with Width 4 and six
            // types they fill (0,H+1) to (3,H+1), then (0,H+2) and (1,H+2).
            PositionInField nextDrawerPosition = new PositionInField(0, FieldController.Instance.Height + 1);
            
            var  drawElementTypes = Enum.GetValues(typeof(PuzzleElementType));
            foreach (PuzzleElementType type in drawElementTypes)
            {
                var drawElement = PrefabFactory.CreateInstance<PipePuzzleElementController>();
                
                drawElement.View.CachedTransform.SetParent(View.GameView.TrnsfPuzzleElements, false);

                // Each palette element's type is the integer value of its enum member.
                drawElement.Model = new PuzzleElementInfo(nextDrawerPosition, (int)type);
                drawElement.View.CachedTransform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

                nextDrawerPosition.X++;
                // The palette wraps to the next row when it reaches the field width.
                if (nextDrawerPosition.X >= FieldController .Instance.Width)
                {
                    nextDrawerPosition.X = 0;
                    nextDrawerPosition.Y++;
                }
                
                View.LstDrawingElements.Add(drawElement);
            }
        }

        private void CreatePuzzleField()
        {
            foreach (PuzzleElementInfo elementInfo in Model.Level.LstPuzzleElements)
            {
                var puzzleElement = PrefabFactory.CreateInstance<PipePuzzleElementController>();
                
                puzzleElement.View.CachedTransform.SetParent(View.GameView.TrnsfPuzzleElements, false);

                puzzleElement.Model = elementInfo;

                // A CanvasGroup that blocks no raycasts lets pointer input pass through field
                // elements.
                puzzleElement.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;

                puzzleElement.TurnWater(false, 0f);

                // Field elements are added in the same order as Level.LstPuzzleElements, and
                // ShowPuzzleInStart/End pair the two lists by index.
                FieldController.Instance.LstPuzzlesElements.Add(puzzleElement);
            }
        }

        private void CreateModel()
        {
            // With no Pipe level, or an empty one, a blank Width by Height grid of type 0 is made,
            // with every winner position equal to its start and the empty slot at (0,0).
            if (!(AppModel.Instance.CurrentLevel is PipeLevelInfo) || AppModel.Instance.CurrentLevel.LstPuzzleElements.Count == 0)
            {
                // The blank level takes the current level number in its location.
                PipeLevelInfo levelInfo = new PipeLevelInfo(AppModel.Instance.LevelNumberInLocation);

                for (int i = 0; i < FieldController.Instance .Width; i++)
                {
                    for (int j = 0; j < FieldController.Instance.Height; j++)
                    {
                        // Elements are added column by column, so cell (i,j) has index i*Height +
                        // j; for example, with Height 5, cell (2,3) is index 13.
                        levelInfo.LstPuzzleElements.Add(new PuzzleElementInfo(new PositionInField(i, j), 0));
                        levelInfo.LstPuzzleWinnerPos.Add(new PositionInField(i, j));
                    }
                }
                levelInfo.EmptyElementFinalPos = levelInfo.EmptyElementPos = new PositionInField(0, 0);
                AppModel.Instance.CurrentLevel = levelInfo;
            }

            // After the block above, CurrentLevel is always a PipeLevelInfo, so the cast does not
            // yield null.
            Controller.Model = new EditorPipeModel(AppModel.Instance.CurrentLevel as PipeLevelInfo);
        }
    }
}
