/*
 * Evaluates the pipe field after a player step: whether the level is won, and whether a loss or a
 * win is near. CheckPlayerWin builds a PipePuzzlesSummaryUtil for the current level and stores it
 * in _pipeUtil. The lookahead reuses that object and nothing else here assigns it, so
 * CheckPlayerWin must run before IsPlayerSoonLose or IsPlayerSoonWin. The lookahead tries sliding
 * each neighbour into the empty cell, tests for a win and restores the field. The step tables
 * compare the count of elements not in their final position with a threshold for the steps left.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.UI.LevelSolutionUtils.PipeUtils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Pipe.States
{
    #region Usings

    #endregion

    internal sealed class PipeGameSummaryOfStepState : GameSummaryOfStepState
    {
        private PipePuzzlesSummaryUtil _pipeUtil;
        /// <summary>
        /// Highest depth at which a deeper search is still allowed. At 0 the first call runs at
        /// step 1, and 1 &lt;= 0 fails, so only single slides are tested.
        /// </summary>
        private const int kCheckWinRecursionValue = 0;

        static Dictionary<MoveDirection, MoveDirection> _mappingOppositeDirections;
        /// <summary>
        /// Keyed by steps left. The player is judged as losing once the count of elements not in
        /// final position reaches the value, for example 5 or more with 3 steps left.
        /// </summary>
        private static Dictionary<int, int> _mappingPlayerStepLose;
        /// <summary>
        /// Keyed by steps left. A count at or below the value is a near win, for example 4 or fewer
        /// with 3 or 4 steps left.
        /// </summary>
        private static Dictionary<int, int> _mappingPlayerStepWin;

        private int _recursionStep;

        static PipeGameSummaryOfStepState()
        {
            _mappingOppositeDirections = new Dictionary<MoveDirection, MoveDirection>();
            _mappingOppositeDirections.Add(MoveDirection.None, MoveDirection.None);
            _mappingOppositeDirections.Add(MoveDirection.Up, MoveDirection.Down);
            _mappingOppositeDirections.Add(MoveDirection.Down, MoveDirection.Up);
            _mappingOppositeDirections.Add(MoveDirection.Right, MoveDirection.Left);
            _mappingOppositeDirections.Add(MoveDirection.Left, MoveDirection.Right);


            _mappingPlayerStepLose = new Dictionary<int, int>();
            _mappingPlayerStepLose.Add(1, 3);
            _mappingPlayerStepLose.Add(2, 4);
            _mappingPlayerStepLose.Add(3, 5);
            _mappingPlayerStepLose.Add(4, 6);
            _mappingPlayerStepLose.Add(5, 7);
            _mappingPlayerStepLose.Add(6, 8);
            _mappingPlayerStepLose.Add(7, 9);

            _mappingPlayerStepWin = new Dictionary<int, int>();
            _mappingPlayerStepWin.Add(1, 2);
            _mappingPlayerStepWin.Add(2, 3);
            _mappingPlayerStepWin.Add(3, 4);
            _mappingPlayerStepWin.Add(4, 4);
            _mappingPlayerStepWin.Add(5, 5);
            _mappingPlayerStepWin.Add(6, 5);
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
        }

        protected override bool CheckPlayerWin()
        {
            _pipeUtil = new PipePuzzlesSummaryUtil(this.Model.CurrentLevel as PipeLevelInfo);
            return _pipeUtil.CheckPlayerWin(this.Controller.FingerNavigator.EmptyElementPos, true);
        }

        protected override bool IsPlayerSoonLose()
        {
            // With one step left or none, the table is skipped and a loss is near only when no
            // single slide wins. The lose table's entry for 1 is therefore never used.
            if (this.Model.StepsLeft <= 1)
            {
                return !this.IsNextStepCanBeWinner(true);
            }
            else if (_mappingPlayerStepLose.ContainsKey(this.Model.StepsLeft))
            {
                MonoLog.Log(MonoLogChannel.Test, string.Format("StepLeft: {0}, noneFinalPosElemen: {1}, player losing: {2} ",
                    this.Model.StepsLeft,
                    this.GetElementsInNoneFinalPos(),
                    (this.GetElementsInNoneFinalPos().Count >= _mappingPlayerStepLose[this.Model.StepsLeft]))
                    );
                return this.GetElementsInNoneFinalPos().Count >= _mappingPlayerStepLose[this.Model.StepsLeft];
            }
            return false;
        }

        protected override bool IsPlayerSoonWin()
        {
            // A win within one slide counts as near at any step count. Otherwise, step counts
            // without an entry, such as 7, return false.
            if (this.IsNextStepCanBeWinner(true))
            {
                return true;
            }
            else if (_mappingPlayerStepWin.ContainsKey(this.Model.StepsLeft))
            {
                return this.GetElementsInNoneFinalPos().Count <= _mappingPlayerStepWin[this.Model.StepsLeft];
            }
            return false;
        }

        #region next steps logic

        private bool IsNextStepCanBeWinner(bool firstInput)
        {
            if (firstInput)
            {
                this._recursionStep = 0;
            }

            this._recursionStep++;
            int currentRecursionStep = this._recursionStep;

            var result = false;

            var movDirs = new List<MoveDirection> { MoveDirection.Down, MoveDirection.Right, MoveDirection.Up, MoveDirection.Left };
            foreach (var moveDirection in movDirs)
            {
                var emptyPos = this.Controller.FingerNavigator.EmptyElementPos;
                var neigboardElement = MonoSingleton<FieldController>.Instance.GetNeigboardElement(emptyPos, moveDirection);

                if (neigboardElement != null)
                {
                    // Simulates the slide by swapping positions between the navigator's empty cell
                    // and the neighbour's model.
                    this.Controller.FingerNavigator.EmptyElementPos = neigboardElement.Position;
                    neigboardElement.Position = emptyPos;

                    result = this._pipeUtil.CheckPlayerWin(this.Controller.FingerNavigator.EmptyElementPos, false);

                    // Здесь уже стоит инкремент, т.к. это для этого шага проверяется
                    if (!result && currentRecursionStep <= kCheckWinRecursionValue && this.Model.StepsLeft > currentRecursionStep)
                    {
                        result = this.IsNextStepCanBeWinner(false);
                        // Restores the counter after the nested call so the next direction at this
                        // depth starts from the same step.
                        this._recursionStep = currentRecursionStep;
                    }
                    // The swap is undone before any return, so the real field and navigator are
                    // left as they were after each check.
                    neigboardElement.Position = this.Controller.FingerNavigator.EmptyElementPos;
                    this.Controller.FingerNavigator.EmptyElementPos = emptyPos;

                    // Если результат, после проверки определенного направления, положительный,
                    // то отменяем цикл и возвращаемся.
                    if (result)
                    {
                        return true;
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
