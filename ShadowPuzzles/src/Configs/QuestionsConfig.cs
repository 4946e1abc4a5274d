/*
 * Stores one question for each of levels 50, 100 and 150, the same numbers as MapConfig's first
 * three episode end levels, and returns a question by level number.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles.Configs
{
	public sealed class QuestionsConfig : Config<QuestionsConfig, JSonSerializationPolicy>
    {
        public const string FILE_NAME = "Questions";
        
        private readonly Dictionary<int, QuestionInfo> _mappingLevels;

        public QuestionsConfig() : base( FILE_NAME )
		{
            _mappingLevels = new Dictionary<int, QuestionInfo>();
            _mappingLevels.Add( 50, new QuestionInfo( QuestionAtlas.Quations1, new List<string>( new string[] { "A: 12", "B: 10", "C: 00", "D: 03", } ), 1, "Select the correct answer", 25 ) );
            _mappingLevels.Add( 100, new QuestionInfo( QuestionAtlas.Quations2, new List<string>( new string[] { "false", "true", } ), 1, "Is this true?", 15 ) );
            _mappingLevels.Add( 150, new QuestionInfo( QuestionAtlas.Quations3, new List<string>( new string[] { "A: 1", "B: 4", "C: 5", "D: 8", } ), 2, "How many squares do you see?", 15 ) );
        }

        /// <summary>
        /// Any other level returns null rather than throwing, so callers must check for null before
        /// using the result.
        /// </summary>
        public QuestionInfo GetQuestionForLevel(int level)
        {
            if (_mappingLevels.ContainsKey(level))
            {
                return _mappingLevels[level];
            }
            return null;
        }
	}
}
