/*
 * Sets up a mosaic level: it sizes the mosaic grid, creates one piece per level entry with the
 * level's picture, shows the mosaic decorations and prepares the finger navigator. It then runs
 * the command that moves the piece on the level's empty cell out to the side panel.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.UI.Game;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using ShadowPuzzles.UI.Game.Mozaik.Commands;
using SyroLio.UI;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;
using SyroLio.Core;

namespace  ShadowPuzzles.UI.Game.Mozaik.States
{
	internal sealed class MozaikGameInitializeState : GameInitializeState<MozaikLevelInfo>
	{

		public MozaikGameInitializeState()
		{

		}

		protected override float TimeForNextState
		{
			get 
			{
				return  AppConfig.AnimationTiming.PuzzleMovingAnimTime;
			}
		}

		protected override void CreateFieldElements()
		{
			// Set first so that each piece is positioned with this level's spacing when its model
			// is assigned below.
			MonoSingleton<MozaikFieldController>.Instance.Size = LevelInfo.FieldSize;
			CreatePuzzleElements();
			View.MozaikDecoration.gameObject.SetActive(true);
			View.BtnShowMozaik.gameObject.SetActive(true);
			Controller.FingerNavigator.gameObject.SetActive(true);
			Controller.FingerNavigator.InitializeFinger(LevelInfo.EmptyElementPos);
			// Runs after InitializeFinger so the navigator and the parked piece agree on which
			// cell is empty.
			Controller.StateMachine.Execute<MovePuzzleToEmptyElementCommand>(LevelInfo.EmptyElementPos);
		}

		/// <summary>
		/// Adds the pieces to FieldController's list in the level's order, and win checks later
		/// pair that order with the winner positions.
		/// </summary>
		private void CreatePuzzleElements()
		{
			var currentLevelNumber = AppConfig.Map.GetLevelNumber(LevelInfo.LevelNumber, LevelInfo.GameType);
			var spriteName = AppConfig .MozaikSprites.GetSpriteName(currentLevelNumber);

			foreach (var elementInfo in LevelInfo.LstPuzzleElements)
			{
				var element = PrefabFactory.CreateInstance<MozaikElementController>();
				element.View.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);
				element.SetSprite(spriteName);
				// Assigning the model places the piece on its cell and puts it into the ready
				// state.
				element.Model =  elementInfo;
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Add(element);
			}
			View.MozaikFullImage.SetSprite(spriteName);

		}
	}
}
