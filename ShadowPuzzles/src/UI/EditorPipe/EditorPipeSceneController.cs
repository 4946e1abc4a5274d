/*
 * Runs the pipe-puzzle level editor scene. It holds the serialized editor view and the editor
 * model that the editor states share. On start it hands control to the initialize state, which
 * builds the model and field and then switches to the ready state.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.EditorAddLevelTroubles;
using ShadowPuzzles.UI.EditorPipe.Command;
using ShadowPuzzles.UI.EditorPipe.States;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;
using ShadowPuzzles.UI.Menu;
using ShadowPuzzles.UI.Utils;
using ShadowPuzzles.Triggers;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorPipe
{
    [UISceneName("EditorPipe")]
    [WaitForAppReadyTrigger]
    public sealed class EditorPipeSceneController : UIShadowPuzzlesSceneController
    {
        [SerializeField]
        internal EditorPipeView View;

        public EditorPipeModel Model { get; set; }

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            // The start arguments go straight to the initialize state, so it runs with the same
            // args the scene received.
            StateMachine.ApplyState<EditorPipeInitializeState>(args);
        }
    }
}
