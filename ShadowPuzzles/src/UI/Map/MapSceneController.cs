/*
 * Holds the map scene's serialized view, scroll, options and coins-with-lives references, and
 * hands control to the state machine when the scene starts.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Map.Components;
using ShadowPuzzles.UI.Map.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Map
{
	/// <summary>
	/// Map scene entry. All set-up is delegated to MapSceneInitializeState, which receives the
	/// scene arguments.
	/// </summary>
	[UISceneName("Map")]
	public sealed class MapSceneController : UIShadowPuzzlesSceneController
	{
		[SerializeField]
		internal MapView View;
		[SerializeField]
		internal MapScrollController MapScroll;
		[SerializeField]
		internal OptionButtonController Options;
		[SerializeField]
		internal CoinsWithLivesController CoinsWithLives;

		public AppModel Model;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			// Called after base.OnStart, so the initialize state is applied only once the base
			// start-up has run.
			StateMachine.ApplyState<MapSceneInitializeState>(args);
		}
	}
}
