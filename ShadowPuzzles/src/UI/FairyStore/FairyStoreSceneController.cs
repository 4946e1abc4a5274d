/*
 * Scene controller for the fairy store. It holds the view, model and shared widgets that the store
 * states reach through it, and starts the state machine in FairyStoreInitializeState.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.FairyStore.Components;
using ShadowPuzzles.UI.FairyStore.States;


namespace ShadowPuzzles.UI.FairyStore
{
	[UISceneName("FairyStore")]
	public sealed class FairyStoreSceneController : UIShadowPuzzlesSceneController
	{
		public FairyStoreView View;
		public FairyStoreModel Model;
		public OptionButtonController Options;
		public CoinsWithLivesController CoinsWithLives;
		public SwapDetecterController SwapDetecter;

		#region UIScreenController implementation

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			// Model is still unset here; FairyStoreInitializeState creates it before anything
			// reads it.
			StateMachine.ApplyState<FairyStoreInitializeState>();
		}	

		#endregion
	}
}
