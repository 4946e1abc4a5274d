/*
 * Decides whether a pipe level is solved by flooding water from the source pipe through matching
 * openings. CheckPlayerWin must run first: it rebuilds the lists of pipes, exits and watered
 * pipes, treating the given empty position as a hole. It also records each watered pipe's position
 * in a parallel list and optionally switches the water visuals. It returns true only when no
 * watered pipe has an unmatched opening and every exit is watered. IsThisWaterPipeElement and
 * StartPipeElementWithWaterPos read the lists left by the last check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using SyroLio;
using SyroLio.Core;
using SyroLio.Utils;
using ShadowPuzzles;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Map.States;
using ShadowPuzzles.UI.EditorPipe;
using ShadowPuzzles.UI.Game.Pipe.Elements;

namespace ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils
{
    public class PipePuzzlesSummaryUtil
    {
        private const int kCheckWinRecursionValue = 2;

        /// <summary>
        /// Maps each direction to its opposite so a pipe's opening can be matched with the
        /// neighbour's facing opening; None maps to itself.
        /// </summary>
        private static Dictionary<MoveDirection, MoveDirection> _mappingOppositeDirections;

        private List<PipePuzzleElementController> _pipesWithWater;
        private List<PipePuzzleElementController> _allPipes;
        private List<PipePuzzleElementController> _puzzleExits;
        private List<PositionInField> _pipeWithWaterStartPositions;

        private bool _isWaterLeak;

        private PipeLevelInfo _model;
        private PositionInField _positionEmptyElement;

        public PipePuzzlesSummaryUtil(PipeLevelInfo pipeModel)
        {
            _model = pipeModel;
        }

        static PipePuzzlesSummaryUtil()
        {
            _mappingOppositeDirections = new Dictionary<MoveDirection, MoveDirection>();

            _mappingOppositeDirections.Add(MoveDirection.None, MoveDirection.None);
            _mappingOppositeDirections.Add(MoveDirection.Up, MoveDirection.Down);
            _mappingOppositeDirections.Add(MoveDirection.Right, MoveDirection.Left);
            _mappingOppositeDirections.Add(MoveDirection.Down, MoveDirection.Up);
            _mappingOppositeDirections.Add(MoveDirection.Left, MoveDirection.Right);
        }

        public bool CheckPlayerWin(PositionInField emptyPos, bool withPlayWaterAnim = true)
        {
            _positionEmptyElement = emptyPos;
            // The leak flag is cleared on each check because LetTheWater only ever sets it.
            _isWaterLeak = false;

            DetectPipeState();
            // Must follow DetectPipeState: positions are saved in _pipesWithWater order, so
            // StartPipeElementWithWaterPos can share its index.
            SaveStartWaterPipePos();
            if (withPlayWaterAnim)
            {
                PlayWaterAnim();
            }

            if (_isWaterLeak)
            {
                return false;
            }

            // An exit counts as reached only if the flood put it in _pipesWithWater, and one dry
            // exit fails the check.
            foreach (PipePuzzleElementController puzzle in _puzzleExits)
            {
                if (!_pipesWithWater.Contains(puzzle))
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsThisWaterPipeElement(PuzzleElementController element)
        {
            return _pipesWithWater.Contains(element as PipePuzzleElementController);
        }

        public PositionInField StartPipeElementWithWaterPos(PuzzleElementController element)
        {
            // Returns the position the element had at the last CheckPlayerWin, not its current
            // one; for an element outside _pipesWithWater, IndexOf gives -1 and the indexer throws
            // ArgumentOutOfRangeException.
            return _pipeWithWaterStartPositions[_pipesWithWater.IndexOf(element as PipePuzzleElementController)];
        }

        private void DetectPipeState()
        {
            _pipesWithWater = new List<PipePuzzleElementController>();
            _allPipes = new List<PipePuzzleElementController>();
            _puzzleExits = new List<PipePuzzleElementController>();

            foreach (PuzzleElementController puzzle in FieldController.Instance.LstPuzzlesElements)
            {
                if (_positionEmptyElement != puzzle.Model.Position)
                {
                    // Every field element is assumed to be a PipePuzzleElementController; the
                    // element on the empty position is left out of all lists.
                    PipePuzzleElementController pipePuzzle = puzzle as PipePuzzleElementController;

                    //в первую очередь зполняем стартовый список водой
                    if (pipePuzzle.Model.Position == _model.SourcePos)
                    {
                        // The source seeds the flood and is never counted as an exit, even with a
                        // single enter.
                        _pipesWithWater.Add(pipePuzzle);
                    }
                    else if (pipePuzzle.IsOneEnter) //а дальше обращаем внимание на выходы труб
                    {
                        _puzzleExits.Add(pipePuzzle);
                    }

                    _allPipes.Add(pipePuzzle);
                }
            }

            // Count is re-read on each pass, so pipes appended by LetTheWater are processed in
            // turn as a breadth-first flood. The Contains check there adds each pipe at most once,
            // so the loop ends. If the source sits on the empty position nothing is seeded and no
            // water flows.
            for (int i = 0; _pipesWithWater.Count > i; i++)
            {
                LetTheWater(i);
            }
        }

        private void LetTheWater(int startFrom)
        {
            PipePuzzleElementController startPouring = _pipesWithWater[startFrom];

            foreach (MoveDirection dir in startPouring.PipeDirections)
            {
                PipePuzzleElementController neigboardPuzzle = FieldController.Instance.GetNeigboardElement(startPouring.Model.Position, dir) as PipePuzzleElementController;

                // A direction connects only if the neighbour exists, isn't on the empty position
                // and opens the opposite way; e.g. Right from this pipe needs the neighbour to
                // list Left. Any failed direction marks a leak for the whole check.
                if (neigboardPuzzle != null && neigboardPuzzle.Model.Position != _positionEmptyElement && neigboardPuzzle.PipeDirections.Contains(_mappingOppositeDirections[dir]))
                {
                    if (!_pipesWithWater.Contains(neigboardPuzzle))
                    {
                        _pipesWithWater.Add(neigboardPuzzle);
                    }
                }
                else//если подходящего соседа не оказалось - значит труба не может пропускать воду дальше - она "течет"
                {
                    _isWaterLeak = true;
                }
            }
        }

        private void PlayWaterAnim()
        {
            _allPipes.ForEach(element => { element.TurnWater(IsHaveWater(element)); });
        }

        private void SaveStartWaterPipePos()
        {
            _pipeWithWaterStartPositions = new List<PositionInField>();

            _pipesWithWater.ForEach(element => { _pipeWithWaterStartPositions.Add(element.Model.Position); });
        }

        private bool IsHaveWater(PipePuzzleElementController pipeElement)
        {
            // While there is a leak, single-enter pipes other than the source are shown dry even
            // when water reached them.
            return _pipesWithWater.Contains(pipeElement) && !((_isWaterLeak && pipeElement.IsOneEnter) && pipeElement.Model.Position != _model.SourcePos);
        }
    }
}
