/*
 * Scrambles a pipe level in the editor by sliding pipes into the empty cell, choosing each move by
 * a weighted heuristic. Mix collects movable neighbours of the empty cell: non-zero Type, not
 * single-enter, passing AditionalCheckForTargetPuzzles and not on the cell just vacated.
 * GetMostPrommiseElement then prefers water pipes that the move would carry farther from their
 * start position. Otherwise GetUnusedPossibleElement picks among the least-moved candidates,
 * favouring one that turns the empty cell's path. Move counts and the last empty position persist
 * between Mix calls until ResetProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using SyroLio;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Map.States;
using ShadowPuzzles.UI.EditorPipe;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using Troubles = ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils
{
    internal sealed class LevelFieldPositionsForPipeUtil : LevelSolutionUtil<Troubles.TroubleChangePositionOfPipeEndInfo>
    {
        /// <summary>
        /// Probability that GetUnusedPossibleElement returns a zigzag candidate when one exists.
        /// </summary>
        private const float kZigzakChance = 0.71f;

        //переменные для циклического перемешивания
        private const float kUseUnusslesElementChance = 0f;
        /// <summary>
        /// Gate for preferring water pipes in GetMostPrommiseElement, compared against
        /// UnityEngine.Random.value.
        /// </summary>
        private const float kUseWaterPipeChance = 1f;

        private readonly EditorPipeSceneController _controller;

        private readonly List<PuzzleElementController> _lstPossibleMovedPuzzles;
        /// <summary>
        /// Move count per element, filled with 0 for every field element by ResetProgress; Mix
        /// indexes it directly, so an element absent at the last reset throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<PuzzleElementController, int> _mappingOfUsedPuzzles;

        private PositionInField _lastMovedPostion;

        /// <summary>
        /// Both delegates are invoked without a null check, so they must be assigned before the
        /// first Mix; their signatures match PipePuzzlesSummaryUtil.IsThisWaterPipeElement and
        /// StartPipeElementWithWaterPos.
        /// </summary>
        internal Func<PuzzleElementController, bool> IsThisWaterElement;
        internal Func<PuzzleElementController, PositionInField> StartPosOfWaterElement;

        public LevelFieldPositionsForPipeUtil(EditorPipeSceneController controller) : base(controller.Model.Level)
        {
            _controller = controller;

            _lstPossibleMovedPuzzles = new List<PuzzleElementController>();
            _mappingOfUsedPuzzles = new Dictionary<PuzzleElementController, int>();

            // _controller and _mappingOfUsedPuzzles must exist before this call, because
            // ResetProgress reads Model and fills the map.
            ResetProgress();
        }

        private PipeLevelInfo Model { get { return _controller.Model.Level; } }

        public void MoveTargetElement(PuzzleElementController targetPuzzleElement)
        {
            PuzzleElementController emptyPuzzle = FieldController.Instance.GetElementByPos(Model.EmptyElementPos);

            SwapElements<PositionInField>.Swap(ref targetPuzzleElement.Model.Position, ref emptyPuzzle.Model.Position);
            // EmptyElementPos follows the empty tile to the target's former cell.
            Model.EmptyElementPos = emptyPuzzle.Model.Position;

            targetPuzzleElement.CachedTransform.position = FieldController.Instance.GetPosForElement(targetPuzzleElement.Model.Position);
            emptyPuzzle.CachedTransform.position = FieldController.Instance.GetPosForElement(emptyPuzzle.Model.Position);
        }

        public bool Mix()
        {
            RecalculatePossibleDirections();

            if (_lstPossibleMovedPuzzles.Count > 0)
            {
                PuzzleElementController puzzleToMove = GetMostPrommiseElement();

                // The cell the empty tile vacates now holds puzzleToMove, so the next Mix skips it
                // and doesn't reverse this move straight away.
                _lastMovedPostion = Model.EmptyElementPos;

                MoveTargetElement(puzzleToMove);
                Model.LstSolutionSteps.Add(puzzleToMove.Model.Position);

                // Counting moves lets GetUnusedPossibleElement favour the pipes moved least.
                _mappingOfUsedPuzzles[puzzleToMove]++;

                return true;
            }
            return false;
        }

        public override void ResetProgress()
        {
            base.ResetProgress();
            _mappingOfUsedPuzzles.Clear();

            FieldController.Instance.LstPuzzlesElements.ForEach(puzzle => { _mappingOfUsedPuzzles.Add(puzzle, 0); });

            // EmptyElementFinalPos is used here, so right after a reset a neighbour standing on
            // that position is excluded from the first move.
            _lastMovedPostion = Model.EmptyElementFinalPos;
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
            if (pos != _lastMovedPostion)
            {
                PuzzleElementController puzzle = FieldController.Instance.GetElementByPos(pos);

                // AditionalCheckForTargetPuzzles is called without a null check here, so it must
                // be set; single-enter pipes are never moved.
                if (puzzle != null && puzzle.Model.Type != 0 && AditionalCheckForTargetPuzzles(FieldController.Instance.LstPuzzlesElements.IndexOf(puzzle))
                    && !(puzzle as PipePuzzleElementController).IsOneEnter)
                {
                    _lstPossibleMovedPuzzles.Add(puzzle);
                }
            }
        }

        private PuzzleElementController GetRandomPuzzleElement()
        {
            return _lstPossibleMovedPuzzles[MathUtil.random(0, _lstPossibleMovedPuzzles.Count - 1)];
        }

        private PuzzleElementController GetMostPrommiseElement()
        {
            List<PuzzleElementController> puzzlesWithWater = new List<PuzzleElementController>();

            foreach (PuzzleElementController puzzle in _lstPossibleMovedPuzzles)
            {
                if (IsThisWaterElement(puzzle))
                {
                    PositionInField elementStartPos = StartPosOfWaterElement(puzzle);
                    // Distances are squared. E.g. with start (2,2), a pipe at (2,3) gives 1 and an
                    // empty cell at (2,4) gives 4, so the move carries the pipe away from its
                    // start and it qualifies.
                    if (DistanceCoeff(puzzle.Model.Position, elementStartPos) < DistanceCoeff(Model.EmptyElementPos, elementStartPos))
                    {
                        puzzlesWithWater.Add(puzzle);
                    }
                }
            }

            // With kUseWaterPipeChance at 1 this passes whenever Random.value is below 1, so a
            // qualifying water pipe then wins over the usage-based choice.
            if (puzzlesWithWater.Count > 0 && UnityEngine.Random.value < kUseWaterPipeChance)
            {
                return MathUtil.random(puzzlesWithWater);
            }

            return GetUnusedPossibleElement();
        }

        private PuzzleElementController GetUnusedPossibleElement()
        {
            List<PuzzleElementController> bestCandidates = new List<PuzzleElementController>();
            // Seeding with the first candidate and restarting the list whenever a lower count
            // appears leaves every candidate that shares the minimum count. E.g. counts A=2, B=1,
            // C=1 give [A], then [B], then [B, C]. Mix only calls this when at least one candidate
            // exists.
            bestCandidates.Add(_lstPossibleMovedPuzzles[0]);

            foreach (PuzzleElementController puzzle in _lstPossibleMovedPuzzles)
            {
                if (!bestCandidates.Contains(puzzle))
                {
                    if (_mappingOfUsedPuzzles[bestCandidates[0]] > _mappingOfUsedPuzzles[puzzle])
                    {
                        bestCandidates.Clear();
                        bestCandidates.Add(puzzle);
                    }
                    else if (_mappingOfUsedPuzzles[bestCandidates[0]] == _mappingOfUsedPuzzles[puzzle])
                    {
                        bestCandidates.Add(puzzle);
                    }
                }
            }

            //тут добавляем еще один кандидат на перемешек
            foreach (PuzzleElementController puzzle in _lstPossibleMovedPuzzles)
            {
                // Each candidate outside the minimum-count set is added independently with
                // probability kUseUnusslesElementChance.
                if (!bestCandidates.Contains(puzzle) && UnityEngine.Random.value < kUseUnusslesElementChance)
                {
                    bestCandidates.Add(puzzle);
                }
            }

            // The zigzag pick is computed first and then used with probability kZigzakChance;
            // otherwise MathUtil.random chooses among bestCandidates.
            PuzzleElementController zigzakElement = GetZigZagElement(bestCandidates);
            if (UnityEngine.Random.value < kZigzakChance && zigzakElement != null)
            {
                return zigzakElement;
            }

            //полчаем более вероятный для перемешивания элемент из кандидатов
            return MathUtil.random(bestCandidates);
        }

        /// <summary>
        /// A candidate is zigzag when it lies on the axis perpendicular to the empty cell's last
        /// move. E.g. last empty (2,1) and current empty (2,2) share X, so candidates with Y 2,
        /// (1,2) or (3,2), qualify. If a second zigzag candidate is found, MathUtil.randomBool
        /// picks between the first two and returns at once; with one it is returned, and with none
        /// the result is null.
        /// </summary>
        private PuzzleElementController GetZigZagElement(List<PuzzleElementController> candidates)
        {
            //далее ищем элемент-поллучший для перемешивания
            PuzzleElementController firstZigzagElement = null;

            //перебираем кандидатов
            foreach (PuzzleElementController puzzle in candidates)
            {
                //если мы попали в этот блок - значит данный элемент двигается зигзагом
                if (_lastMovedPostion.X == Model.EmptyElementPos.X && Model.EmptyElementPos.Y == puzzle.Model.Position.Y
                    || _lastMovedPostion.Y == Model.EmptyElementPos.Y && Model.EmptyElementPos.X == puzzle.Model.Position.X)
                {
                    if (firstZigzagElement == null)
                    {
                        firstZigzagElement = puzzle;
                    }
                    else //а если firstZigzagElement был не null - это означает, что зигзагов несколько и мы получим какой-то
                    {
                        return MathUtil.randomBool ? firstZigzagElement : puzzle;
                    }
                }
            }

            return firstZigzagElement;
        }

        private PuzzleElementController GetMostClosedToSourceElement(List<PuzzleElementController> candidates)
        {
            List<PuzzleElementController> mostClosetToSourePuzzles = new List<PuzzleElementController>();
            mostClosetToSourePuzzles.Add(candidates[0]);

            foreach (PuzzleElementController puzzle in candidates)
            {
                if (puzzle != mostClosetToSourePuzzles[0])
                {
                    int distanseCoeffForFirsCandidate = DistanceCoeffToSource(mostClosetToSourePuzzles[0].Model.Position);
                    int distanseCoeffForSecondCandidate = DistanceCoeffToSource(puzzle.Model.Position);

                    int distanceValue = distanseCoeffForFirsCandidate - distanseCoeffForSecondCandidate;

                    if (distanceValue < 0)
                    {
                        mostClosetToSourePuzzles.Clear();
                        mostClosetToSourePuzzles.Add(puzzle);
                    }
                    else if (distanceValue == 0)
                    {
                        mostClosetToSourePuzzles.Add(puzzle);
                    }
                }
            }

            return MathUtil.random(mostClosetToSourePuzzles);
        }

        private int DistanceCoeffToSource(PositionInField pos)
        {
            return (pos.X - Model.SourcePos.X) * (pos.X - Model.SourcePos.X) + (pos.Y - Model.SourcePos.Y) * (pos.Y - Model.SourcePos.Y);
        }

        private int DistanceCoeff(PositionInField firstPos, PositionInField secondPos)
        {
            // Squared Euclidean distance computed in floats and rounded up; e.g. (1,2) and (4,6)
            // give 9 + 16 = 25.
            float sqrDistX = 0f;
            float sqrDistY = 0f;

            sqrDistX = Mathf.Pow(firstPos.X - secondPos.X, 2f);
            sqrDistY = Mathf.Pow(firstPos.Y - secondPos.Y, 2f);

            return Mathf.CeilToInt(sqrDistX + sqrDistY);
        }
    }
}
