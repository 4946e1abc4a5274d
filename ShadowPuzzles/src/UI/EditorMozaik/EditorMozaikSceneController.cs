/*
 * Scene controller for the mozaik level editor. It holds the view, the picture picker panel and
 * the level being edited, which the editor states read and replace through it. On start it passes
 * the scene arguments to the initialize state, which chooses the level and drives the rest of the
 * state chain.
 */
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.Triggers;
using ShadowPuzzles.UI.EditorMozaik.Components;
using ShadowPuzzles.UI.EditorMozaik.States;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;

namespace ShadowPuzzles.UI.EditorMozaik
{
	[WaitForAppReadyTrigger]
	[UISceneName("EditorMozaik")]
	public sealed class EditorMozaikSceneController : UIShadowPuzzlesSceneController
	{
		[SerializeField] internal EditorMozaikView View;
		[SerializeField] internal EditorMozaikChangePictureControll PuzzleSpriteControll;

		public MozaikLevelInfo Model { get; set; } 

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			StateMachine.ApplyState<EditorMozaikInitializeState>(args);
		}
	}
}
