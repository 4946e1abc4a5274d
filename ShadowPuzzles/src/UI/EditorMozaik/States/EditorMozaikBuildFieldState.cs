/*
 * Builds the board from the current model and then hands control to the ready state. It sets the
 * mozaik field size, destroys every tile object listed in the shared field controller and creates
 * a fresh one for each tile in the model. It then scales the empty-tile marker and places it.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;
using ShadowPuzzles.UI.Game.Mozaik.Elements;


namespace ShadowPuzzles.UI.EditorMozaik.States
{
	public sealed class EditorMozaikBuildFieldState : EditorMozaikState
	{
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			MonoSingleton<MozaikFieldController>.Instance.Size = Model.FieldSize;
			RebuildElements();
			View.EmptyElement.CachedTransform.localScale = GetScaleForEmptyElement();
			View.EmptyElement.CachedTransform.position = MonoSingleton<MozaikFieldController>.Instance.GetPosForElement(Model.EmptyElementPos);

			Controller.StateMachine.ApplyState<EditorMozaikReadyState>();
		}

		private void CreatePuzzleElements()
		{
			Model.LstPuzzleElements.ForEach(item => {
				var puzzle = PrefabFactory.CreateInstance<MozaikElementController>();
				puzzle.View.CachedTransform.SetParent(View.GameView.TrnsfPuzzleElements, false);
				puzzle.Model = item;
				// The added CanvasGroup stops these tiles from catching pointer raycasts while in
				// the editor.
				puzzle.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Add(puzzle);
				});
		}

		private void DestroyPuzzlesElements()
		{
			MonoSingleton<FieldController>.Instance.LstPuzzlesElements.ForEach(item => {
				UnityEngine.Object.Destroy(item.gameObject);
			});

			MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Clear();
		}


		private Vector3 GetScaleForEmptyElement()
		{
			// Splits the board height into FieldSize cells; a height of 900 on a size 3 board
			// gives a scale of 300.
			float scale = (float)MonoSingleton<FieldController>.Instance.Height / Model.FieldSize;
			return new Vector3(scale, scale, 1);
		}

		private void RebuildElements()
		{
			DestroyPuzzlesElements();
			CreatePuzzleElements();
		}
	}
}
