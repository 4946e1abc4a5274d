using System.Collections.Generic;

namespace ShadowPuzzles.Domain
{
	/// <summary>
	/// A timed quiz question; CorrectAnswerIndex is zero-based and TimeForAnswer is in seconds.
	/// </summary>
	public class QuestionInfo
	{
		public readonly string QuestionSpriteName;
		public readonly List<string> LstPossibleAnswers;
		public readonly int CorrectAnswerIndex;
		public readonly string Tittle;
		public readonly int TimeForAnswer;

		public QuestionInfo(string questionSpriteName, List<string> possibleAnswers, int correctAnswerIndex, string tittle, int timeForAnswer)
		{
			QuestionSpriteName = questionSpriteName;
			LstPossibleAnswers = possibleAnswers;
			CorrectAnswerIndex = correctAnswerIndex;
			Tittle = tittle;
			TimeForAnswer = timeForAnswer;
		}
	}
}
