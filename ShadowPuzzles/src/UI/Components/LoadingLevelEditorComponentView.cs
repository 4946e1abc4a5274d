/*
 * Empty component type with no behaviour beyond MGComponent.
 */
using SyroLio.UI;

namespace ShadowPuzzles.UI.Components
{
	public class LoadingLevelEditorComponentView : MGComponent
	{
	}
}
