/*
 * Applies the trouble that shifts a pipe end while a pipe level is built: on a trouble's step it
 * swaps one end pipe with an adjacent element whose Type is 0. The constructor computes the
 * inclusive bounding box of all elements with non-zero Type and collects the end points, which are
 * single-enter pipes other than the source. Both are computed once and reused on every step.
 * NextStep picks an end point and a qualifying neighbour at random, writes their list indices into
 * the trouble, then swaps their positions and transforms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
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
    internal sealed class LevelChangePipeEndUtil : LevelSolutionUtil<Troubles.TroubleChangePositionOfPipeEndInfo>
    {
        private readonly EditorPipeSceneController _controller;
        private readonly List<PuzzleElementController> _endPointPuzzles;
        private readonly MoveDirection[] _possibleDirections;

        /// <summary>
        /// Inclusive bounding box of the non-zero-Type elements; neighbours outside it are never
        /// chosen as swap partners.
        /// </summary>
        private PositionInField _leftLowBoundForEndPoint;
        private PositionInField _rightUpBoundForEndPoint;
        
        public LevelChangePipeEndUtil(EditorPipeSceneController controller) : base(controller.Model.Level)
        {
            _controller = controller;
            _endPointPuzzles = new List<PuzzleElementController>();

            _possibleDirections = new MoveDirection[] { MoveDirection.Left, MoveDirection.Up, MoveDirection.Right, MoveDirection.Down };

            CalculateFieldParametrs();
            FindAllEndPoints();            
		}

        private EditorPipeView View { get { return _controller.View; } }		
        private PipeLevelInfo Model { get { return _controller.Model.Level; } }

        public override void NextStep()
        {
            base.NextStep();

            // GetRandomEndPoint indexes _endPointPuzzles, so with no end points no trouble is
            // applied.
            if (_endPointPuzzles.Count > 0)
            {
                LstTroubles.ForEach(item =>
                {
                    // Only troubles whose StepForAction equals CurrentStep act, and several
                    // sharing that step each perform their own swap.
                    if (item.StepForAction == CurrentStep)
                    {                        
                        MoveSource(item);
                    }
                });
            }
        }

        private void MoveSource(Troubles.TroubleChangePositionOfPipeEndInfo trouble)
        {
            // Up to 20 random end points are tried, and the first one with a usable neighbour is
            // swapped, with the loop ended by zeroing the counter. If all 20 tries fail, nothing
            // moves and the trouble's indices stay unchanged.
            int mixCount = 20;

            while (mixCount > 0)
            {
                PuzzleElementController target = GetRandomEndPoint();
                PuzzleElementController neigboard = GetNeigboardElementForMove(target); 

                if (neigboard != null)
                {
                    // The neighbour is stored as the target and the end point as the second
                    // element, both as indices in FieldController.Instance.LstPuzzlesElements.
                    trouble.TargetElementIndex = FieldController.Instance.LstPuzzlesElements.IndexOf(neigboard);
                    trouble.SecondElementIndex = FieldController.Instance.LstPuzzlesElements.IndexOf(target);

                    MoveTargetElement(target, neigboard);

                    mixCount = 0;
                }
                else
                {
                    mixCount--;
                }
            }
        }

        private PuzzleElementController GetRandomEndPoint()
        {
            return _endPointPuzzles[MathUtil.random(0, _endPointPuzzles.Count - 1)];
        }

        private PuzzleElementController GetNeigboardElementForMove(PuzzleElementController puzzle)
        {
            List<PuzzleElementController> neigboards = new List<PuzzleElementController>();

            foreach (MoveDirection direction in _possibleDirections)
            {
                PositionInField neigboardPos = FieldController.Instance.GetNeigboardPos(puzzle.Model.Position, direction);
                PuzzleElementController neigboard = FieldController.Instance.GetElementByPos(neigboardPos);

                // A neighbour qualifies only if it exists, lies inside the bounding box and has
                // Type 0; e.g. with a box of x 1..4 and y 2..3, a Type 0 element at (5,2) is
                // rejected.
                if (neigboard != null && IsPuzzleInFieldDiapazone(neigboardPos) && neigboard.Model.Type == 0)
                {
                    neigboards.Add(neigboard);
                }
            }
            
            if (neigboards.Count > 0)
            {
                return neigboards[MathUtil.random(0, neigboards.Count - 1)];
            }
            else
            {
                return null;
            }
        }

        private void FindAllEndPoints()
        {
            _endPointPuzzles.Clear();

            foreach (PuzzleElementController puzzle in FieldController.Instance.LstPuzzlesElements)
            {
                // Every field element is assumed to be a PipePuzzleElementController; the source
                // is left out even when it has a single enter.
                if ((puzzle as PipePuzzleElementController).IsOneEnter && puzzle.Model.Position != Model.SourcePos)
                {
                    _endPointPuzzles.Add(puzzle);
                }
            }
        }

        private void CalculateFieldParametrs()
        {
            // Bounds start inverted, high at (0,0) and low at (Width,Height), so the first
            // non-zero-Type element sets both. E.g. such elements at (1,2) and (4,3) give low
            // (1,2) and high (4,3). With none, low stays above high and, for a positive Width and
            // Height, no position passes IsPuzzleInFieldDiapazone.
            _rightUpBoundForEndPoint = new PositionInField(0, 0);
            _leftLowBoundForEndPoint = new PositionInField(FieldController.Instance.Width, FieldController.Instance.Height);

            foreach (PuzzleElementInfo puzzle in Model.LstPuzzleElements)
            {
                if (puzzle.Type != 0)
                {
                    if (puzzle.Position.X > _rightUpBoundForEndPoint.X)
                    {
                        _rightUpBoundForEndPoint.X = puzzle.Position.X;
                    }
                    if (puzzle.Position.X < _leftLowBoundForEndPoint.X)
                    {
                        _leftLowBoundForEndPoint.X = puzzle.Position.X;
                    }
                    if (puzzle.Position.Y > _rightUpBoundForEndPoint.Y)
                    {
                        _rightUpBoundForEndPoint.Y = puzzle.Position.Y;
                    }
                    if (puzzle.Position.Y < _leftLowBoundForEndPoint.Y)
                    {
                        _leftLowBoundForEndPoint.Y = puzzle.Position.Y;
                    }
                }
            }
        }

        private bool IsPuzzleInFieldDiapazone(PositionInField targetPos)
        {
            // Inclusive on all four edges.
            return (targetPos.X >= _leftLowBoundForEndPoint.X && targetPos.X <= _rightUpBoundForEndPoint.X) && (targetPos.Y >= _leftLowBoundForEndPoint.Y && targetPos.Y <= _rightUpBoundForEndPoint.Y);
        }

        public void MoveTargetElement(PuzzleElementController first, PuzzleElementController second)
        {
            // Only the two positions are swapped, and each transform is then moved to GetTargetPos
            // of its new position; EmptyElementPos is not touched here.
            SwapElements<PositionInField>.Swap(ref first.Model.Position, ref second.Model.Position);

            first.CachedTransform.position = first.GetTargetPos(first.Model.Position);
            second.CachedTransform.position = second.GetTargetPos(second.Model.Position);
        }
    }
}
