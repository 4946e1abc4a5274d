/*
 * Builds the crouser level in three steps: a pit on every field cell, then one controller for each
 * puzzle element and each gate in the level info, then an active, initialized navigator. Pits go
 * under the background transform at their cell centre. Elements and gates go under the puzzle
 * transform and into the field's shared element list.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.States;
using SyroLio.Core;

namespace ShadowPuzzles.UI.Game.Crouser.States
{
    internal sealed class CrouserGameInitializeState : GameInitializeState<CrouserLevelInfo>
	{		
		protected override void CreateFieldElements ()
		{
			CreateField ();
			CreatePuzzleElements ();
			CreateGateElements ();

			Controller.CrouseNavigator.gameObject.SetActive(true);
			Controller.CrouseNavigator.InitializeCrouser(LevelInfo.Crouser, true);
		}

		private void CreateField()
		{
			for (int i = 0; i < FieldController.Instance.Width; i++)
			{
				for (int j = 0; j < FieldController.Instance.Height; j++)
				{
					var pitForPuzzleElement = PrefabFactory.CreateInstance<CrousePitForPuzzleElement> ();
					// Parenting with worldPositionStays false and then setting the world position
					// places the pit on its cell centre.
					pitForPuzzleElement.CachedTransform.SetParent (View.TrnsfBackgroundElements, false);
					pitForPuzzleElement.CachedTransform.position = FieldController.Instance.GetPosForElement(new PositionInField(i, j));
				}
			}
		}

		private void CreateGateElements()
		{
			foreach (var gateInfo in LevelInfo.LstPuzzleGates)
			{
				var puzzleElement = PrefabFactory.CreateInstance<ShadowPuzzles.UI.Game.Crouser.Elements.CrouseGateForPuzzleElement> ();
				puzzleElement.CachedTransform.SetParent (View.TrnsfPuzzleElements, false);
				puzzleElement.Model = gateInfo;
				puzzleElement.SetDirection((Model.CurrentLevel as CrouserLevelInfo).IsVerticalGatesType);
				// Gates are added after the puzzle elements, so where both share a cell,
				// GetElementByPos, which returns the first match, finds the puzzle element.
				FieldController.Instance.LstPuzzlesElements.Add(puzzleElement);
			}
		}

		private void CreatePuzzleElements()
		{
			foreach (var puzzleElementInfo in LevelInfo.LstPuzzleElements)
			{
				var puzzleElement = PrefabFactory.CreateInstance<CrousePuzzleElementController>();
				puzzleElement.View.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);
				puzzleElement.Model = puzzleElementInfo;
				FieldController.Instance.LstPuzzlesElements.Add(puzzleElement);
			}
		}
	}
}
