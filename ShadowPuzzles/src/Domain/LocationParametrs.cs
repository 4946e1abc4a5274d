/*
 * Pairs a level's number within its location with the game type of that location.
 */
namespace ShadowPuzzles.Domain
{
    public struct LocationParametrs
    {
        public int NumberInLocation;
        public GameType GameType;

        public LocationParametrs(int levelLocationNumber, GameType gameType)
        {
            NumberInLocation = levelLocationNumber;
            GameType = gameType;
        }
    }
}
