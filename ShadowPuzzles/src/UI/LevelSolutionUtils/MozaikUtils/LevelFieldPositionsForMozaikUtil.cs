/*
 * Scrambles a mosaic level in the editor by sliding tiles into the empty cell, one random move per
 * Mix call. Mix gathers the tiles next to Model.EmptyElementPos on the four axis directions,
 * skipping the cell the empty tile has just left. It picks one of them at random, swaps it with
 * the empty tile through MoveTargetElement and appends the moved tile's new position to
 * Model.LstSolutionSteps. _lastMovedPostion is the state carried between Mix calls, and
 * ResetProgress sets it to the current empty position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyroLio;
using SyroLio.Core;
using SyroLio.Utils;
using ShadowPuzzles;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Map.States;
using SyroLio.UI;
using ShadowPuzzles.Domain.Mozaik;
using ShadowPuzzles.UI.EditorMozaik;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using Troubles = ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.UI.LevelSolutionUtils.MozaikUtils
{
    internal sealed class LevelFieldPositionsForMozaikUtil : LevelSolutionUtil<Troubles.TroubleChangeEmptyElementTypeInfo>
    {
        private readonly EditorMozaikSceneController _controller;

        private readonly List<PuzzleElementController> _lstPossibleMovedPuzzles;
		private PositionInField _lastMovedPostion;

        public LevelFieldPositionsForMozaikUtil(EditorMozaikSceneController controller) : base(controller.Model)
		{
            _controller = controller;
			_lstPossibleMovedPuzzles = new List<PuzzleElementController>();

			// ResetProgress reads Model through _controller, so it has to run after _controller is
			// assigned.
			ResetProgress();
		}

		private MozaikLevelInfo Model { get { return _controller.Model; } }
        private EditorMozaikView View { get { return _controller.View; } }

        public void MoveTargetElement(PuzzleElementController targetPuzzleElement)
		{			
			PuzzleElementController emptyPuzzle = FieldController.Instance.GetElementByPos(Model.EmptyElementPos);

			// Swapping the two positions moves the empty tile to where the target was; e.g. target
			// (3,2) and empty (2,2) end as target (2,2) and empty (3,2), and EmptyElementPos
			// becomes (3,2).
			SwapElements<PositionInField>.Swap(ref targetPuzzleElement.Model.Position, ref emptyPuzzle.Model.Position);
			Model.EmptyElementPos = emptyPuzzle.Model.Position;

            // Lookups go through FieldController, but world positions come from
            // MozaikFieldController using the swapped model positions.
            targetPuzzleElement.CachedTransform.position = MozaikFieldController.Instance.GetPosForElement(targetPuzzleElement.Model.Position);
            emptyPuzzle.CachedTransform.position = MozaikFieldController.Instance.GetPosForElement(emptyPuzzle.Model.Position);
		}

		public bool Mix()
		{
			RecalculatePossibleDirections();

			if(_lstPossibleMovedPuzzles.Count > 0)
			{
				int randomIndex = MathUtil.random(0, _lstPossibleMovedPuzzles.Count - 1);

				// The empty cell before the move is where the moved tile lands, so the next Mix
				// skips that cell and won't undo this step.
				_lastMovedPostion = Model.EmptyElementPos;

				MoveTargetElement(_lstPossibleMovedPuzzles[randomIndex]);
                // After the move the tile sits on the former empty cell, so that cell is the
                // position recorded as the step.
                Model.LstSolutionSteps.Add(_lstPossibleMovedPuzzles[randomIndex].Model.Position);

				return true;
			}
            // No neighbour qualified, so nothing moved and no step was recorded.
            return false;
		}

		public override void ResetProgress()
		{
            base.ResetProgress();
            _lastMovedPostion = Model.EmptyElementPos;
		}

		private void RecalculatePossibleDirections()
		{
			_lstPossibleMovedPuzzles.Clear();

			AddForPossiblePositions(Model.EmptyElementPos + new PositionInField(1, 0));
			AddForPossiblePositions(Model.EmptyElementPos + new PositionInField(0, 1));
			AddForPossiblePositions(Model.EmptyElementPos + new PositionInField(-1, 0));
			AddForPossiblePositions(Model.EmptyElementPos + new PositionInField(0, -1));
		}

		private void AddForPossiblePositions(PositionInField pos)
		{
			if(pos != _lastMovedPostion)
			{
				PuzzleElementController puzzle = FieldController.Instance.GetElementByPos(pos);

                // A null from GetElementByPos drops the position; AditionalCheckForTargetPuzzles
                // is optional here and, when set, receives the tile's index in
                // FieldController.Instance.LstPuzzlesElements.
                if (puzzle != null && (AditionalCheckForTargetPuzzles == null || AditionalCheckForTargetPuzzles(FieldController.Instance.LstPuzzlesElements.IndexOf(puzzle))))
                {                    
                    _lstPossibleMovedPuzzles.Add(puzzle);
				}
			}
		}

		private PuzzleElementController GetRandomPuzzleElement()
		{
			return _lstPossibleMovedPuzzles[MathUtil.random(0, _lstPossibleMovedPuzzles.Count - 1)];
		}
    }
}
