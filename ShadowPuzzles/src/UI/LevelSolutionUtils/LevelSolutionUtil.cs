/*
 * Base for the solution utilities: it collects the level's troubles of type T and keeps a step
 * counter. Subclasses advance the counter with NextStep, call base.NextStep before reading
 * CurrentStep, and restart it with ResetProgress.
 */
using System;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.Core;

namespace ShadowPuzzles.UI.LevelSolutionUtils
{
    internal abstract class LevelSolutionUtil<T> where T : TroubleInfo
    {
        /// <summary>
        /// Start value of _step, and the default exceptIndex, which no list index equals.
        /// </summary>
        private const Int32 kFirstStepValue = -1;

        internal Func<Int32, Boolean> AditionalCheckForTargetPuzzles;

        private Int32 _step;

        protected readonly List<T> LstTroubles;

        public LevelSolutionUtil(LevelInfo levelInfo)
        {
            Model = levelInfo;
            LstTroubles = new List<T>();
            foreach (var item in Model.LstTroubles)
            {
                if (item is T)
                {
                    LstTroubles.Add(item as T);
                }
            }
            _step = kFirstStepValue;
        }

        protected LevelInfo Model { get; private set; }

        /// <summary>
        /// Counts down. With StepsToResolve 10, the first NextStep gives _step 0 and CurrentStep 9,
        /// and the tenth gives 0. Before any NextStep it equals StepsToResolve.
        /// </summary>
        protected Int32 CurrentStep
        {
            get { return Model.StepsToResolve - _step - 1; }
        }

        protected Boolean IsFirstStep { get; private set; }

        public Boolean CouldNotRealizeTrouble { get; protected set; }

        public virtual void NextStep()
        {
            // True only during the first NextStep after construction or reset.
            IsFirstStep = _step == kFirstStepValue;
            _step++;
        }

        public virtual void ResetProgress()
        {
            _step = kFirstStepValue;
            CouldNotRealizeTrouble = false;
        }

        /// <summary>
        /// Tries 100 random indexes, skipping exceptIndex, elements that cannot move, and any the
        /// optional check rejects. On failure it sets CouldNotRealizeTrouble and returns 0.
        /// </summary>
        protected Int32 GetRandomMovedElementIndex(Int32 exceptIndex = kFirstStepValue)
        {
            Int32 randomIndex;
            for (int i = 100; i > 0; i--)
            {
                randomIndex = MathUtil.random(0, FieldController.Instance.LstPuzzlesElements.Count - 1);
                if (randomIndex != exceptIndex 
                    && FieldController.Instance.LstPuzzlesElements[randomIndex].CanMoveElement)
                {
                    if (AditionalCheckForTargetPuzzles == null || AditionalCheckForTargetPuzzles(randomIndex))
                    {
                        return randomIndex;
                    }
                }
            }
            CouldNotRealizeTrouble = true;
            return 0;
        }
    }
}
