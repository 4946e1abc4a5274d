/*
 * Bonus that swaps two field elements chosen by the player. It shows an instruction panel, listens
 * to clicks on every field element and marks the first choice with a pulsing scale. On a different
 * second choice it moves both elements to each other's positions. After the move time plus a short
 * margin it hides the panel and finishes; click handlers are removed when resources are released.
 */
using UnityEngine;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain;
using SyroLio.Extentions;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	internal sealed class ApplySwapPuzzleCommand : GameCommand
	{
		private const string kTextForFirstChoiced = "Choose first puzzle element for swapping";
		private const string kTextForSecondChoiced = "Choose second puzzle element for swapping";

		private PuzzleElementController _firstPuzzle;
		private PuzzleElementController _secondPuzzle;
		
		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
		
			View.ObjHowUseBonus.SetActive(true);
			View.TxtHowUseBonus.text = kTextForFirstChoiced;

            MonoSingleton<FieldController>.Instance.LstPuzzlesElements.ForEach(item => item.Clicked += OnItemClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			MonoSingleton<FieldController>.Instance.LstPuzzlesElements.ForEach(item => item.Clicked -= OnItemClicked);
		}
		
		#endregion

		private void OnItemClicked(PuzzleElementController puzzle)
		{
			// Elements outside the field cannot be chosen.
			if (puzzle.Position == PositionInField.OutsidePos) 
			{
				return;
			}

			if (_firstPuzzle == null)
			{
				View.TxtHowUseBonus.text = kTextForSecondChoiced;

				_firstPuzzle = puzzle;
				iTweenExtensions.ScaleTo(_firstPuzzle.gameObject, new Vector3(0.8f, 0.8f, 1), 1, 0f, iTween.EaseType.linear, LoopType.pingPong);
				return;
			}
			
			// Clicking the first element again is ignored, as are clicks after both are chosen.
			if(_secondPuzzle == null && _firstPuzzle != puzzle)
			{
				View.TxtHowUseBonus.text = string.Empty;

				_secondPuzzle = puzzle;
				// Stop the pulse and reset the scale so the first element moves at normal size.
				iTween.Stop(_firstPuzzle.gameObject);
				_firstPuzzle.CachedTransform.localScale = Vector3.one;
				SwapPuzzles();
			}
		}

		private void SwapPuzzles()
		{
			_firstPuzzle.Move(_secondPuzzle.Position, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
			_secondPuzzle.Move(_firstPuzzle.Position, AppConfig.AnimationTiming.PuzzleMovingAnimTime);

			// The extra 0.1 s lets both moves end before the panel hides and the command finishes.
			ScheduleUpdate(AppConfig.AnimationTiming.PuzzleMovingAnimTime + 0.1f);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			View.ObjHowUseBonus.gameObject.SetActive(false);
			FinishCommand(true);
		}
	}
}
