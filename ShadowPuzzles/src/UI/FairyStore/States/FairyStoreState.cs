/*
 * Base for the fairy store states, giving them direct access to the scene controller's view and
 * model.
 */
using SyroLio.Core;
using SyroLio.UI;

namespace ShadowPuzzles.UI.FairyStore.States
{
	public class FairyStoreState : StateWithComponentCommand<FairyStoreSceneController>
	{
		public FairyStoreView View
		{
			get { return Controller.View; }
		}

		public FairyStoreModel Model
		{
			get { return Controller.Model; }
		}
	}
}
