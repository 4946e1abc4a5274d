/*
 * Maps a step number to a score through a fixed table of nine steps, 0 to 8, and clamps larger
 * steps to the last entry.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace ShadowPuzzles.Configs
{
	public sealed class ScoreConfig : Config<ScoreConfig, JSonSerializationPolicy>
	{
        public const string FILE_NAME = "Score";
        public readonly int ScoreForLevel = 300;
        /// <summary>
        /// Keys must stay contiguous from 0, because GetScoreForStep treats Count - 1 as the
        /// highest key.
        /// </summary>
        public readonly Dictionary<int, int> _mappingStepNumberToScore;

        public ScoreConfig() : base( FILE_NAME )
		{
            this._mappingStepNumberToScore = new Dictionary<int, int>();
            this._mappingStepNumberToScore.Add(0, 0);
            this._mappingStepNumberToScore.Add(1, 100);
            this._mappingStepNumberToScore.Add(2, 200);
            this._mappingStepNumberToScore.Add(3, 300);
            this._mappingStepNumberToScore.Add(4, 400);
            this._mappingStepNumberToScore.Add(5, 500);
            this._mappingStepNumberToScore.Add(6, 700);
            this._mappingStepNumberToScore.Add(7, 900);
            this._mappingStepNumberToScore.Add(8, 1000);
        }

        public int GetScoreForStep(int stepNumber)
        {
            // For example, step 12 becomes 8 and scores 1000. A negative step is not clamped and
            // throws KeyNotFoundException.
            if (stepNumber >= this._mappingStepNumberToScore.Count)
            {
                stepNumber = this._mappingStepNumberToScore.Count - 1;
            }
            return this._mappingStepNumberToScore[stepNumber];
        }
	}
}
