/*
 * Judges each mosaic move: the player wins when every piece is on its winner cell or parked
 * outside, and two tables keyed by moves left decide the "soon lose" and "soon win" hints from the
 * number of pieces not yet in their final cells.
 */
using System.Collections.Generic;
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.UI;
using ShadowPuzzles.UI.Game.States;

namespace  ShadowPuzzles.UI.Game.Mozaik.States
{
	internal sealed class MozaikGameSummaryOfStepState : GameSummaryOfStepState
	{
		static Dictionary<int, int> _mappingPlayerStepLose;
		static Dictionary<int, int> _mappingPlayerStepWin;

		public MozaikGameSummaryOfStepState()
		{
		}

		static MozaikGameSummaryOfStepState()
		{
			_mappingPlayerStepLose = new Dictionary<int, int>();
			// Lose table: with N moves left (0 to 6) the player is close to losing when at least N
			// + 2 pieces are out of place.
			_mappingPlayerStepLose.Add(0, 2);
			_mappingPlayerStepLose.Add(1, 3);
			_mappingPlayerStepLose.Add(2, 4);
			_mappingPlayerStepLose.Add(3, 5);
			_mappingPlayerStepLose.Add(4, 6);
			_mappingPlayerStepLose.Add(5, 7);
			_mappingPlayerStepLose.Add(6, 8);
			
			
			_mappingPlayerStepWin = new Dictionary<int, int>();
			// Win table for moves left 0 to 7; higher move counts fall back to the entry for 7.
			_mappingPlayerStepWin.Add(0, 0);
			_mappingPlayerStepWin.Add(1, 2);
			_mappingPlayerStepWin.Add(2, 2);
			_mappingPlayerStepWin.Add(3, 2);
			_mappingPlayerStepWin.Add(4, 3);
			_mappingPlayerStepWin.Add(5, 3);
			_mappingPlayerStepWin.Add(6, 3);
			_mappingPlayerStepWin.Add(7, 4);
		}

		protected override bool CheckPlayerWin()
		{
			for (int i = 0; i < MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Count; ++i)
			{
				var element = MonoSingleton<FieldController>.Instance.LstPuzzlesElements[i].Model;
				PositionInField winerPos = Model.CurrentLevel.LstPuzzleWinnerPos[i];
				// A piece parked outside the field is never counted as misplaced.
				if (element.Position != winerPos && element.Position != PositionInField.OutsidePos)
					return false;
			}
			return true;
		}

		protected override bool IsPlayerSoonLose()
		{
			// With no entry for the moves left, e.g. 10, this hint is never shown; with 3 left it
			// needs 5 or more misplaced pieces.
			if(_mappingPlayerStepLose.ContainsKey(Model.StepsLeft))
				return GetElementsInNoneFinalPos().Count >= _mappingPlayerStepLose[Model.StepsLeft];
			return false;
		}
		protected override bool IsPlayerSoonWin()
		{
			var i = Model.StepsLeft;
			// Walks down to the nearest key, e.g. 10 moves left uses the entry for 7, which allows
			// at most 4 misplaced pieces.
			while(i > 0 && !_mappingPlayerStepWin.ContainsKey(i))
				i--;
			return GetElementsInNoneFinalPos().Count <= _mappingPlayerStepWin[i];
		}

		private PuzzleElementInfo GetElementByTypeFromModel(int type)
		{
			foreach (var item in AppModel.Instance.CurrentLevel.LstPuzzleElements)
			{
				if(type == item.Type)
					return item;
			}
			return null;
		}
	}
}
