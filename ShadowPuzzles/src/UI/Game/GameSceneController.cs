/*
 * Root controller of the game scene that holds references to the scene's view, panels, navigators
 * and units for the game states to use. On start it builds a strategy for the current game type
 * and applies that strategy's initialize state, which drives the rest of the game.
 */
using System;
using SyroLio.UI;
using SyroLio.UI.Diagnostics;
using ShadowPuzzles.UI;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.Elements.FingerNavigator;
using ShadowPuzzles.UI.Game.Strategy;
using ShadowPuzzles.UI.Game.Unit;
namespace ShadowPuzzles.UI.Game
{
	[UISceneName("Game")]
	[FPSCounter]
	public sealed class GameSceneController : UIShadowPuzzlesSceneController
	{
		public Action<bool> GameFinished;

		public GameView View;
		public BonusesPanelController BonusesPanel;
		public CrouseNavigatorController CrouseNavigator;
		public FingerNavigatorController FingerNavigator;
		public DarkDemonUnitController Demon;
		public FairyUnitController Fairy;

		public GameModel Model { get; internal set; }

		public GameSceneStrategy Strategy { get; private set; }

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			Strategy = new GameSceneStrategy(AppModel.Instance.CurrentGameType);
			StateMachine.ApplyState(Strategy.InitializeState);
		}
	}
}
