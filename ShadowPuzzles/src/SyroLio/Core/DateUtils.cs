using System;

namespace SyroLio.Core
{
	public static class DateUtils
	{
		/// <summary>
		/// The value of a date that was never set.
		/// </summary>
		public static readonly DateTime DefaultDateTime = new DateTime();

		public static int SecondsFromStartYear(DateTime date)
		{
			return (int)(date - new DateTime(date.Year, 1, 1)).TotalSeconds;
		}

		public static string ToHHmmssFFF(DateTime date)
		{
			return date.ToString("HH:mm:ss.fff");
		}

		/// <summary>
		/// Whole minutes: 125 gives 2.
		/// </summary>
		public static int SecondToMinute(int seconds)
		{
			return seconds / 60;
		}

		/// <summary>
		/// Seconds left over after the whole minutes: 125 gives 5.
		/// </summary>
		public static int SecondRemnant(int seconds)
		{
			return seconds % 60;
		}
	}
}
