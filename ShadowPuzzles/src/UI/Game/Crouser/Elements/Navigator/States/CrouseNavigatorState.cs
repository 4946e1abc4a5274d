/*
 * Base for every navigator state, exposing the controller's view and model as the shorter View and
 * Model properties.
 */
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	public class CrouseNavigatorState : StateWithComponentCommand<CrouseNavigatorController>
	{
		protected	CrouseNavigatorView		View {
			get {return Controller.View;}
		}

		protected	CrouseNavigatorModel	Model {
			get {return Controller.Model;}
		}
	}
}
