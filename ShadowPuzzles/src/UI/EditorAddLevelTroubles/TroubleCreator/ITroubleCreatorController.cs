using ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	/// <summary>
	/// Lets the trouble list hand the level to a creator made from its Type.
	/// </summary>
	internal interface ITroubleCreatorController
	{
		void SetInfo(LevelInfo info);
	}
}
