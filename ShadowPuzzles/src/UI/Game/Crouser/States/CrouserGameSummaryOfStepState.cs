/*
 * Judges the crouser board after each step: whether the player has won, and whether a win or a
 * loss looks near. A win needs every line of the field to hold a single element type and exactly
 * two gates; the lines are columns or rows depending on the level's gate type. The near-win and
 * near-loss checks first try every one-rotation outcome, then compare the count of misplaced
 * elements against step-based tables. The one-rotation search temporarily rewrites the navigator
 * anchor and element positions, and restores both before returning.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.States;
using System.Collections.Generic;
using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser.States;

namespace ShadowPuzzles.UI.Game.Crouser.States
{
	internal class CrouserGameSummaryOfStepState : GameSummaryOfStepState 
	{
		private const int kGateNumberInLine = 2;

		/// <summary>
		/// Maps steps left to a misplaced-element count: with 3 steps left, 9 or more misplaced
		/// elements means a loss is near. Step counts missing from the table give false.
		/// </summary>
		private static Dictionary<int, int>		_mappingPlayerStepLose;
		/// <summary>
		/// Maps steps left to the largest number of misplaced elements that still counts as a near
		/// win, provided they also sit close together; with 4 steps left that number is 6.
		/// </summary>
		private static Dictionary<int, int>		_mappingPlayerStepWin;

		static CrouserGameSummaryOfStepState()
		{
			_mappingPlayerStepLose = new Dictionary<int, int>();

			_mappingPlayerStepLose.Add(1, 3);
			_mappingPlayerStepLose.Add(2, 5);
			_mappingPlayerStepLose.Add(3, 9);
			_mappingPlayerStepLose.Add(4, 13);
			_mappingPlayerStepLose.Add(5, 17);

			_mappingPlayerStepWin = new Dictionary<int, int>();

			_mappingPlayerStepWin.Add(1, 2);
			_mappingPlayerStepWin.Add(2, 4);
			_mappingPlayerStepWin.Add(3, 4);
			_mappingPlayerStepWin.Add(4, 6);
			_mappingPlayerStepWin.Add(5, 6);
			_mappingPlayerStepWin.Add(6, 6);
			_mappingPlayerStepWin.Add(7, 6);
			_mappingPlayerStepWin.Add(8, 6);
			_mappingPlayerStepWin.Add(9, 6);
		}

        protected override bool CheckPlayerWin()
		{
			if(!(Model.CurrentLevel as CrouserLevelInfo).IsVerticalGatesType)
				return IsAllElementInVerticalLines();	

			return IsAllElementInHorizontalLines();
		}

		protected override bool IsPlayerSoonLose ()
		{
			// With one step left, a loss is near exactly when no single rotation wins.
			if (Model.StepsLeft == 1)
				return !IsNextStepCanBeWinner ();

			if (_mappingPlayerStepLose.ContainsKey (Model.StepsLeft))
				return GetElementsInNoneFinalPos().Count >= _mappingPlayerStepLose [Model.StepsLeft];

			return false;
		}

		protected override bool IsPlayerSoonWin ()
		{
			if (IsNextStepCanBeWinner ())
				return true;

			if (Model.StepsLeft == 1)
					return false;

			if (_mappingPlayerStepWin.ContainsKey (Model.StepsLeft))
			{
				List<PuzzleElementController> lstElementsInNoneFinalPos = GetElementsInNoneFinalPos();

				if (lstElementsInNoneFinalPos.Count <= _mappingPlayerStepWin [Model.StepsLeft])
				{
					// Only consecutive pairs in list order are checked, each against a Manhattan
					// distance of 2; an empty or one-entry list passes at once.
					for (int i = 1; i < lstElementsInNoneFinalPos.Count; i++)
					{
						if(!FieldController.Instance.InRadius (lstElementsInNoneFinalPos[i - 1].Position, lstElementsInNoneFinalPos[i].Position, 2))
							return false;
					}

					return true;
				}
			}

			return false;
		}

        #region for horizontal
		/// <summary>
		/// Checks rows: within each row, every non-null element, gates included, must share the
		/// Type of the first one found.
		/// </summary>
		private bool IsAllElementInHorizontalLines ()
		{
			for (int i = 0; i < FieldController.Instance.Height; i++)
			{
				int? prevElementType = null;
				int gatesInLine = 0;

				for (int j = 0; j < FieldController.Instance.Width; j++)
				{
					var currentElement = FieldController.Instance.GetElementByPos(new PositionInField (j, i));

					if (currentElement == null)
						continue;

					if (prevElementType == null)
						prevElementType = currentElement.Type;

					if (prevElementType != currentElement.Type)
						return false;

					if (currentElement is CrouseGateForPuzzleElement)
						gatesInLine++;
				}

				// A row with no elements passes; any row with elements needs exactly two gates.
				if (gatesInLine != kGateNumberInLine && prevElementType != null)
					return false;
			}

			return true;
		}
        #endregion
        #region for vertical
		/// <summary>
		/// Applies the same rule as the row check, walking each column from bottom to top instead.
		/// </summary>
		private bool IsAllElementInVerticalLines ()
		{
			for (int i = 0; i < FieldController.Instance.Width; i++)
			{
				int? prevElementType = null;
				int gatesInLine = 0;

				for (int j = 0; j < FieldController.Instance.Height; j++)
				{
					var currentElement = FieldController.Instance.GetElementByPos(new PositionInField (i, j));

					if (currentElement == null)
						continue;

					if (prevElementType == null)
						prevElementType = currentElement.Type;

					if (prevElementType != currentElement.Type)
						return false;

					if (currentElement is CrouseGateForPuzzleElement)
						gatesInLine++;
				}

				if (gatesInLine != kGateNumberInLine && prevElementType != null)
					return false;
			}
				
			return true;
		}
        #endregion
        #region for StoryMode

		private bool IsNextStepCanBeWinner ()
		{
			foreach (PuzzleElementController element in FieldController.Instance.LstPuzzlesElements)
			{
				PositionInField lastAncoPos = Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor;
				// Each element's cell is tried as the anchor, so the search covers only anchors on
				// occupied cells.
				Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = element.Model.Position;

				List<CrousePuzzleElementController> targetElements = Controller.CrouseNavigator.Strategy.GetTargetElements();
				bool allTargetsMovable = true;

				foreach (var item in targetElements)
				{
					if(item == null || !item.CanMoveElement)
						allTargetsMovable = false;
				}

				if(!allTargetsMovable)
				{
					Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = lastAncoPos;
					continue;
				}

				List<PositionInField>	lastElPositions = new List<PositionInField>();

				// Rotated positions depend only on the anchor and the index, so writing each model
				// position before reading the next does not change later results.
				for (int i = 0; i < targetElements.Count; i++)
				{
					PositionInField pos = Controller.CrouseNavigator.Strategy.GetTargetElementsRotatingPosition(i);
					lastElPositions.Add(targetElements[i].Model.Position);
					targetElements[i].Model.Position = pos;
				}

				bool isWinRotation = CheckPlayerWin ();

				// The anchor and positions are restored before the result is used, so the trial
				// leaves the model as it found it.
				Controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = lastAncoPos;

				for (int i = 0; i < targetElements.Count; i++)
				{
					targetElements[i].Model.Position = lastElPositions[i];
				}

				if (isWinRotation)
					return true;
			}

			return false;
		}

        #endregion
	}
}
