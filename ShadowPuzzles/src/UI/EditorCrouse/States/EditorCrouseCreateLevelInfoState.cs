/*
 * Generates a fresh level layout from the model's width, height and gate orientation, discarding
 * any previous solution. It fills a centred rectangle of puzzle elements and records those same
 * positions as the solved layout. It then derives a gate pair for each row or column from the
 * rectangle's corners. Finally it moves to the build state with the start arguments it received.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    class EditorCrouseCreateLevelInfoState : EditorCrouseState
    {
        public EditorCrouseCreateLevelInfoState()
        {

        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            Model.LstSolutionSteps.Clear();
            Model.IsLevelHaveSolution = false;
            Model.SetChanged();
            CreateDefaultInfo(Model.Width, Model.Height);
            CreatePuzzleGageInfos();
            // The start arguments are passed on unchanged to the build state.
            Controller.StateMachine.ApplyState<EditorCrouseBuildFieldState>(args);
        }

        private void CreateDefaultInfo(int width, int height)
        {
            // Integer halving centres the block: a field 8 wide with a level 4 wide gives a shift
            // of 2, so columns 2 to 5 are used.
            var shiftByX = (FieldController.Instance.Width - width) / 2;
            var shiftByY = (FieldController.Instance.Height - height) / 2;
            CreatePuzzleElementInfos(width, height, shiftByX, shiftByY);
        }

        private void CreatePuzzleElementInfos(int width, int height, int shiftX, int shiftY)
        {
            Model.LstPuzzleElements.Clear();
            Model.LstPuzzleWinnerPos.Clear();
            // Elements are added column by column (x outer, y inner), and the palette click
            // handler in the ready state depends on this order. With vertical gates each row
            // shares a type counting down from the top, so height 4 gives rows typed 3, 2, 1, 0;
            // otherwise each column shares a type in the same way.
            for (var xIdx = 0; xIdx < width; xIdx++)
            {
                for (var yIdx = 0; yIdx < height; yIdx++)
                {
                    int type = Model.IsVerticalGatesType ? height - yIdx - 1 : width - xIdx - 1;
                    var puzzlElementInfo = new PuzzleElementInfo(new PositionInField(shiftX + xIdx, shiftY + yIdx), type);
                    Model.LstPuzzleElements.Add(puzzlElementInfo);
                    // The new layout is also stored as the solved layout that mixing starts from
                    // and that ReturnStartingElementPos restores.
                    Model.LstPuzzleWinnerPos.Add(puzzlElementInfo.Position);

                }
            }
        }

        private void CreatePuzzleGageInfos()
        {
            Model.LstPuzzleGates.Clear();
            var isVertical = Model.IsVerticalGatesType;
            // This needs at least one element. Over the full rectangle built above, the scan ends
            // on the smallest and largest cells.
            var leftUpCorner = Model.LstPuzzleElements[0].Position;
            var rightDownCorner = Model.LstPuzzleElements[0].Position;
            foreach (var item in Model.LstPuzzleElements)
            {
                if (item.Position.X <= leftUpCorner.X && item.Position.Y <= leftUpCorner.Y)
                {
                    leftUpCorner = item.Position;
                }
                if (item.Position.X >= rightDownCorner.X && item.Position.Y >= rightDownCorner.Y)
                {
                    rightDownCorner = item.Position;
                }
            }
            // There is one gate pair per line across the gate direction. For example, horizontal
            // gates on a width of 4 give countElements 8 and four pairs. Pair i sits at column
            // leftX+i, with one gate just above the top row and one just below the bottom row,
            // both typed 3-i to match that column.
            var countElements = (isVertical ? rightDownCorner.Y - leftUpCorner.Y + 1 : rightDownCorner.X - leftUpCorner.X + 1) * 2;
            for (int i = 0; i < countElements / 2; i++)
            {

                int typeOfPuzzle = countElements / 2 - i - 1;
                int x = isVertical ? leftUpCorner.X - 1 : leftUpCorner.X + i;
                int y = isVertical ? leftUpCorner.Y + i : leftUpCorner.Y - 1;
                Model.LstPuzzleGates.Add(new PuzzleElementInfo(new PositionInField(x, y), typeOfPuzzle));
                x = isVertical ? rightDownCorner.X + 1 : leftUpCorner.X + i;
                y = isVertical ? leftUpCorner.Y + i : rightDownCorner.Y + 1;
                Model.LstPuzzleGates.Add(new PuzzleElementInfo(new PositionInField(x, y), typeOfPuzzle));
            }
        }

    }
}
