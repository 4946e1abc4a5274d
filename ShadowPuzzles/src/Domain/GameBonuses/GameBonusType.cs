/*
 * Bonus kinds; PlayerInfo starts each at a count of zero.
 */
namespace ShadowPuzzles.Domain.GameBonuses
{
	public enum GameBonusType
	{
		ResolveLevel,
		AditionalSteps,
		SwapElements,
		SelectCrouseType,
		ShowPicture,
		AditionalLives,
		RemovePuzzle
	}
}
