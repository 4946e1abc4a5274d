/*
 * Runs the crouser level editor scene. It holds the view, the navigator and the CrouserLevelInfo
 * model, and on start hands control to EditorCrouserInitializeState with the scene arguments.
 */
using SyroLio.UI;

using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.Triggers;
using ShadowPuzzles.UI.EditorCrouse.States;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.Elements;

using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorCrouse
{
	[UISceneName("EditorCrouse")]
	[WaitForAppReadyTrigger]
	public sealed class EditorCrouseSceneController : UIShadowPuzzlesSceneController
	{
		#region Fields

		[SerializeField]
		internal EditorCrouseView View;

		[SerializeField]
		internal CrouseNavigatorController CrouseNavigator;

		#endregion


		#region Properties

		public CrouserLevelInfo Model { get; set; }

		#endregion

		#region States maintenance

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			// The scene arguments go unchanged to the initial editor state.
			StateMachine.ApplyState<EditorCrouserInitializeState>(args);
		}

		#endregion
	}
}
