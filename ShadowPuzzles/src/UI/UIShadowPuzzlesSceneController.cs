using SyroLio.UI;

namespace ShadowPuzzles.UI
{
	/// <summary>
	/// Base of the game's scene controllers; the state machine, scene args and LoadScene come from
	/// UIController.
	/// </summary>
	public abstract class UIShadowPuzzlesSceneController : UISceneController
	{
	}
}
