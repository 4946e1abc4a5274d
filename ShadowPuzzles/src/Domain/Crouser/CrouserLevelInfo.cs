/*
 * Holds the level data specific to the Crouser game: a list of gate elements, a gate orientation
 * flag, a crouser type, and a field size that defaults to 4 by 4.
 */
namespace ShadowPuzzles.Domain.Crouser
{
    public sealed class CrouserLevelInfo : LevelInfo
    {
        public readonly System.Collections.Generic.List<PuzzleElementInfo> LstPuzzleGates;

        public bool IsVerticalGatesType;
        public CrouserType Crouser;
        public int Width = 4;
        public int Height = 4;

        public CrouserLevelInfo(int levelNumber)
            : base(levelNumber, GameType.Crouser)
        {
            LstPuzzleGates = new System.Collections.Generic.List<PuzzleElementInfo>();
        }

        /// <summary>
        /// Copies the gate list item by item through each gate's own Clone, then the scalar fields.
        /// The shared lists are filled afterwards by LevelInfo.Clone.
        /// </summary>
        protected override LevelInfo GetClone()
        {
            var clone = new CrouserLevelInfo(LevelNumber);
            foreach (var gate in LstPuzzleGates)
            {
                clone.LstPuzzleGates.Add((PuzzleElementInfo)gate.Clone());
            }
            clone.IsVerticalGatesType = IsVerticalGatesType;
            clone.Crouser = Crouser;
            clone.Width = Width;
            clone.Height = Height;

            return clone;
        }
    }
}
