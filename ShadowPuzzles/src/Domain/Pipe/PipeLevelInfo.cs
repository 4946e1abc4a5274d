/*
 * Level data for the Pipe game: the source position, plus the current and final positions of the
 * empty element.
 */
namespace ShadowPuzzles.Domain.Pipe
{
    public sealed class PipeLevelInfo : LevelInfo
    {
        public PositionInField SourcePos;
        public PositionInField EmptyElementPos;
        public PositionInField EmptyElementFinalPos;

        public PipeLevelInfo(int levelNumber)
            : base(levelNumber, GameType.Pipe)
        {
        }

        /// <summary>
        /// Carries over the three positions; the shared lists and counters are copied by
        /// LevelInfo.Clone.
        /// </summary>
        protected override LevelInfo GetClone()
        {
            return new PipeLevelInfo(LevelNumber)
                       {
                           EmptyElementPos = EmptyElementPos,
                           EmptyElementFinalPos = EmptyElementFinalPos,
                           SourcePos = SourcePos
                       };
        }
    }
}
