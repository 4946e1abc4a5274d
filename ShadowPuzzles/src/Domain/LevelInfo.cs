/*
 * Base data for a puzzle level of any game type, stored as a JSON config whose file name is built
 * from the game type and level number. Subclasses add their own fields and build the copy in
 * GetClone. Clone then fills that copy with the shared lists and solution counters, so a clone
 * never shares its element or trouble objects with the original.
 */
using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain.Troubles;


namespace ShadowPuzzles.Domain
{
    public abstract class LevelInfo : Config<LevelInfo, JSonSerializationPolicy> , ICloneable
    {
        public readonly string FileName;
        public readonly int LevelNumber;
        public readonly GameType GameType;
        
        public readonly List<PuzzleElementInfo> LstPuzzleElements;
        public readonly List<PositionInField> LstPuzzleWinnerPos ;
        public readonly List<PositionInField> LstSolutionSteps;
        public readonly List<TroubleInfo> LstTroubles;

        public bool IsLevelHaveSolution;
        public int StepsToResolve;
        public int ManuallyStepsToResolve;

        protected abstract  LevelInfo GetClone();

        /// <summary>
        /// The same derived name goes to the base config and to FileName. A fresh level has no
        /// known solution, and both step counts start at the configured minimum.
        /// </summary>
        public LevelInfo(int levelNumber, GameType gameType)
            : base(GetFileName(gameType, levelNumber))
        {
            LevelNumber = levelNumber;
            GameType = gameType;
            
            FileName = GetFileName(gameType, levelNumber);
            LstPuzzleElements = new List<PuzzleElementInfo>();
            LstSolutionSteps = new List<PositionInField>();
            LstPuzzleWinnerPos = new List<PositionInField>();
            LstTroubles = new List<TroubleInfo>();

            IsLevelHaveSolution = false;
            StepsToResolve = AppConfig.Game.MinStepsToResolve;
            ManuallyStepsToResolve = AppConfig.Game.MinStepsToResolve;
        }

        public object Clone()
        {
            // The new instance went through the constructor, so its lists start empty and the
            // loops below append without duplicating anything.
            var clone = GetClone();

            LstPuzzleElements.ForEach(item => clone.LstPuzzleElements.Add(item.Clone() as PuzzleElementInfo));
            LstTroubles.ForEach(item => clone.LstTroubles.Add(item.Clone() as TroubleInfo));
            // Positions are added as the same items; they are not passed through Clone as elements
            // and troubles are.
            LstSolutionSteps.ForEach(item => clone.LstSolutionSteps.Add(item));
            LstPuzzleWinnerPos.ForEach(item => clone.LstPuzzleWinnerPos.Add(item));
            
            clone.IsLevelHaveSolution = IsLevelHaveSolution;
            clone.StepsToResolve = StepsToResolve;
            clone.ManuallyStepsToResolve = ManuallyStepsToResolve;


            return clone;
        }

        public void Save()
        {
            Save(SyroLio.Data.StorageType.Documents);
        }

        /// <summary>
        /// A game type that formats as Pipe with number 3 gives Pipe_level_3.
        /// </summary>
        public static string GetFileName(GameType locationType, int number)
        {
            return string.Format("{0}_level_{1}", locationType, number);
        }
    }
}
