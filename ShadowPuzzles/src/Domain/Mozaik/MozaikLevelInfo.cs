/*
 * Level data for the Mozaik game: a field size between the MinFieldSize and MaxFieldSize constants
 * that starts at the minimum, the sprite to use, and the current and final positions of the empty
 * element.
 */
namespace ShadowPuzzles.Domain.Mozaik
{
    public class MozaikLevelInfo : LevelInfo
    {
    	public const int MinFieldSize = 2;
		public const int MaxFieldSize = 8;

        public PositionInField EmptyElementFinalPos;
        public PositionInField EmptyElementPos;
        public int FieldSize = MinFieldSize;

        public MozaikLevelInfo(int levelNumber)
            : base(levelNumber, GameType.Mozaik)
        {
        }

        public string SpriteName = MozaikPictureAtlas.cambogia_5;

        /// <summary>
        /// Copies only these subclass fields; LevelInfo.Clone adds the lists and counters
        /// afterwards.
        /// </summary>
        protected override LevelInfo GetClone()
        {
            return new MozaikLevelInfo(LevelNumber)
                       {
                           EmptyElementPos = EmptyElementPos,
                           FieldSize = FieldSize,
                           SpriteName = SpriteName,
                           EmptyElementFinalPos = EmptyElementFinalPos
                       };
        }
    }
}
