/*
 * Temporarily replaces the pipe field with its solved layout. On start it builds a hidden copy of
 * each level element, placed at its winning position. The scheduled update hides the active field
 * elements, takes them out of the field's list and puts the copies in their place, then runs the
 * win check. Releasing resources destroys the copies and restores the hidden originals.
 */
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI;

namespace ShadowPuzzles.UI.Game.Commands.BonusCommands
{
	[Singletone]
	internal sealed class ShowFinalPipeCommand : GameCommand
	{
		private const float kDelayBeforeShowingForPipe = 0f;
		
		private List<PuzzleElementController> _lstPuzzles;
		private List<PuzzleElementController> _lstPreviousPuzzles;

		#region GameCommand implementation
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			
			_lstPuzzles = new List<PuzzleElementController>();
			_lstPreviousPuzzles = new List<PuzzleElementController>();
			
			CreateFinalPuzzles();
		}
		
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			
			DestroyFinalPuzzles();
			// If the scheduled update never ran, the previous list is still the empty one from
			// OnStart and nothing is restored.
			_lstPreviousPuzzles.ForEach(element =>
			{
				element.gameObject.SetActive(true);
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Add(element);
			});
		}
		#endregion

		private void CreateFinalPuzzles()
		{
			int index = 0;
			// Elements and winning positions are paired by index, so LstPuzzleWinnerPos needs an
			// entry for each element.
			foreach (PuzzleElementInfo puzzleInfo in Model.CurrentLevel.LstPuzzleElements)
			{
				PipePuzzleElementController puzzle = PrefabFactory.CreateInstance<PipePuzzleElementController>();
				puzzle.gameObject.SetActive(false);
				puzzle.View.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);

				// The winning position is written to the result of Clone, not to the level's own
				// element entry.
				PuzzleElementInfo newPuzzleInfo = puzzleInfo.Clone() as PuzzleElementInfo;

				newPuzzleInfo.Position = Model.CurrentLevel.LstPuzzleWinnerPos[index];

				puzzle.Model = newPuzzleInfo;

				_lstPuzzles.Add(puzzle);

				index++;
			}

			// A zero delay still defers the swap to the scheduled update instead of doing it here.
			ScheduleUpdate(kDelayBeforeShowingForPipe);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			// Only active elements are captured, so elements that were already hidden stay hidden
			// after release.
			_lstPreviousPuzzles = MonoSingleton<FieldController>.Instance.LstPuzzlesElements.FindAll(item => item.gameObject.activeInHierarchy);
			_lstPreviousPuzzles.ForEach(element =>
			{
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Remove(element);
				element.gameObject.SetActive(false);
			});

			_lstPuzzles.ForEach(element => 
			{
				element.gameObject.SetActive(true);
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Add(element);
			});

			// Runs the pipe win check against the solved layout, with the empty element at its
			// final position.
			new PipePuzzlesSummaryUtil(Model.CurrentLevel as PipeLevelInfo).CheckPlayerWin((Model.CurrentLevel as PipeLevelInfo).EmptyElementFinalPos, true);
		}

		private void DestroyFinalPuzzles()
		{
			_lstPuzzles.ForEach(item => 
			{
				MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Remove(item);
				item.gameObject.SetActive(false);
				GameObject.Destroy(item.gameObject);
			});
			_lstPuzzles.Clear();
		}
	}
}
