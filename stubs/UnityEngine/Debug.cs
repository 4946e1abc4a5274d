// Stands in for UnityEngine.Debug, LogType and StackTraceUtility: logs go to the console and to the Application log handler.
using System;

namespace UnityEngine
{
	/// <summary>
	/// This stub has no Assert member (value 1), unlike Unity's LogType, which has Assert between
	/// Error and Warning.
	/// </summary>
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public sealed class Debug
	{
		public static void Log(object message)
		{
			Write(LogType.Log, message == null ? "Null" : message.ToString(), string.Empty);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message == null ? "Null" : message.ToString(), string.Empty);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message == null ? "Null" : message.ToString(), Environment.StackTrace);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}

		private static void Write(LogType type, string condition, string stackTrace)
		{
			Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
			if (type == LogType.Exception)
			{
				Console.WriteLine(stackTrace);
			}
			Application.LogCallback handler = Application.Handler;
			if (handler != null)
			{
				handler(condition, stackTrace, type);
			}
		}
	}

	public sealed class StackTraceUtility
	{
		public static string ExtractStringFromException(object exception)
		{
			Exception e = exception as Exception;
			return e == null ? string.Empty : e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
		}
	}
}
