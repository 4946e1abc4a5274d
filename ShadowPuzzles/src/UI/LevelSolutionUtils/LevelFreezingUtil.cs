/*
 * Assigns each freeze trouble a random movable element and answers whether an element is frozen at
 * a step. ResetProgress clears every target and then picks targets in list order. Each pick
 * therefore avoids elements that earlier troubles already freeze during its own steps.
 */
using System;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using System.Collections.Generic;
using SyroLio.Core;

namespace ShadowPuzzles.UI.LevelSolutionUtils
{
    internal sealed class LevelFreezingUtil : LevelSolutionUtil<TroubleFreezeElementInfo>
    {
        public LevelFreezingUtil(LevelInfo levelInfo) : base(levelInfo)
        {
        }

        /// <summary>
        /// A trouble freezes its element from StepForAction for DurationInStep steps, and the query
        /// covers currentStep through currentStep + currentDiapazon. Example: a trouble at step 4
        /// lasting 3 covers steps 4, 5 and 6, so a query at 2 with a range of 3 overlaps it.
        /// </summary>
        private Boolean IsElementFreezed(Int32 index, Int32 currentStep, Int32 currentDiapazon = 0)
        {
            foreach (TroubleFreezeElementInfo item in LstTroubles)
            {
                if (item.TargetElementIndex == index && item.StepForAction <= currentStep + currentDiapazon &&
                    item.StepForAction + item.DurationInStep > currentStep)
                {
                    return true;
                }
            }
            return false;
        }

        public Boolean IsElementFreezed(Int32 index)
        {
            return IsElementFreezed(index, CurrentStep, 0);
        }
        
	    public override void NextStep()
        {
	        base.NextStep();
        }

        private void FindIndexForFreezingElements(TroubleFreezeElementInfo trouble)
        {
            // Makes up to 200 random picks. If none is free, the trouble keeps index -1 and
            // CouldNotRealizeTrouble is set.
            for (int i = 0; i < 200; i++)
            {
                Int32 randomIndex = GetRandomMovedElementIndex();
                if (!IsElementFreezed(randomIndex, trouble.StepForAction, trouble.DurationInStep))
                {
                    trouble.TargetElementIndex = randomIndex;
                    return;
                }
            }
            CouldNotRealizeTrouble = true;
        }

	    public Boolean IsElementsFreezed(List<PuzzleElementController> targetPuzzleElements)
	    {
		    foreach (var item in targetPuzzleElements)
		    {
			    if (IsElementFreezed(FieldController.Instance.LstPuzzlesElements.IndexOf(item), this.CurrentStep))
			    {
				    return true;
			    }
		    }
		    return false;
	    }
        

        public override void ResetProgress()
        {
            base.ResetProgress();
            
            // Clearing all targets first keeps stale ones from blocking the new picks.
            LstTroubles.ForEach((item) => { item.TargetElementIndex = -1; });
            LstTroubles.ForEach((item) => { FindIndexForFreezingElements(item); });
        }

        /// <summary>
        /// Checks only troubles at step 0 or 1. Their elements must lie within radius StepForAction
        /// + 1 of aroundPos, that is 1 for step 0 and 2 for step 1, as FieldController.InRadius
        /// measures it. Returns true when no such troubles exist.
        /// </summary>
        public Boolean CheckElementsInRadiusFreeze(PositionInField aroundPos)
        {
            List<TroubleFreezeElementInfo> troublesAtStartPos = LstTroubles.FindAll((element) => element.StepForAction == 0 
                                                                                        || element.StepForAction == 1);
            foreach (TroubleFreezeElementInfo item in troublesAtStartPos)
            {
                PositionInField pos = FieldController.Instance.LstPuzzlesElements[item.TargetElementIndex].Model.Position;
                if (!FieldController.Instance.InRadius(aroundPos, pos, item.StepForAction + 1))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
