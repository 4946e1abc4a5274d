/*
 * Sends log text to the Unity console, keeping only messages whose channel enum value is in the
 * static Channels list. Each call builds a prefix from Header, an optional clock time and the
 * channel name. The special channels "Exceptions", "All" and "Test" are found by name in the enum
 * type of Channels[0], so they only work once Channels holds values of that enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class MonoLog
{
    static MonoLog()
    {
        Header       = string.Empty;
        IsUseTimeFormat = false;
        Channels     = new List<Enum>();
    }

    public static string       Header;

    public static bool         IsUseTimeFormat;

    public static List<Enum>   Channels { get; private set; }

    /// <summary>
    /// Null when Channels is empty or that enum has no member of this name, because Enum.Parse then
    /// throws and the catch swallows it; Contains(null) then matches nothing.
    /// </summary>
    static Enum                Exceptions {
        get {
            try {
                return Channels.Count <= 0 ? null : (Enum) Enum.Parse(Channels[0].GetType(), "Exceptions");
            } catch {
                return null;
            }
        }
    }

    static Enum All {
        get {
            try {
                return Channels.Count <= 0 ? null : (Enum) Enum.Parse(Channels[0].GetType(), "All");
            } catch {
                return null;
            }
        }
    }

    static Enum Test {
        get {
            try {
                return Channels.Count <= 0 ? null : (Enum) Enum.Parse(Channels[0].GetType(), "Test");
            } catch {
                return null;
            }
        }
    }

    [Obsolete("Use only for tests")]
    public static void Log(params object[] args)
    {
        if (Channels.Contains(Test) || Channels.Contains(All))
        {
            var header = BuildHeader(Test);
            if (args == null)
                Debug.Log(header + args);
            else
            {
                var sb      = new StringBuilder();
                var newArgs = new List<object>(args);
                // A first string holding "{" is used as the format and dropped from the arguments.
                // Otherwise a format is built: for Log("hp", 5), "hp" has no space, so it becomes
                // "{0} {1} " and prints "hp 5 ". For a first string with a space, the pieces are
                // joined with no separator.
                if (args != null && args.Length > 0 && args[0] is string && (args[0] as string).Contains("{"))
                {
                    newArgs.RemoveAt(0);
                    sb = new StringBuilder((string) args[0]);
                }
                else
                {
                    var space = args.Length > 0 && args[0] is string && !((string) args[0]).Contains(" ") ? " " : string.Empty;
                    for (var i = 0; i < args.Length; i++)
                    {
                        sb.Append("{" + i + "}" + space);
                    }
                }
                Debug.Log(header + string.Format(sb.ToString(), newArgs.ToArray()));
            }
        }
    }

    public static void Log(Enum channel, object message)
    {
        if (Channels.Contains(channel) || Channels.Contains(All))
        {
            var str = string.Format("{0}{1}", BuildHeader(channel), message);
            Debug.Log(str);
        }
    }

    public static void Log(Enum channel, object message, Exception e)
    {
        // This overload is enabled by its own channel or by Exceptions, but not by All.
        if (Channels.Contains(channel) || Channels.Contains(Exceptions))
        {
            var str = string.Format("{0}{1}", BuildHeader(channel), message);
            Debug.LogException(e);
            Debug.LogError(str);
        }
    }

    public static void LogFormat(Enum channel, string format, params object[] args)
    {
        Log(channel, string.Format(format, args));
    }

    public static void LogWarning(Enum channel, object message)
    {
        // Warnings skip the Channels check and are always printed.
        var str = string.Format("{0}{1}", BuildHeader(channel), message);
        Debug.LogWarning(str);
    }

    public static void LogException(Exception e)
    {
        // With an empty format, the first error line holds only the header.
        LogException(Exceptions, e, "");
    }

    public static void LogError(object message)
    {
        if (Channels.Contains(Exceptions))
        {
            var str = string.Format("{0}{1}", BuildHeader(Exceptions), message);
            Debug.LogError(str);
        }
    }

    public static void LogException(Enum channel, Exception exception, string format, params object[] args)
    {
        if (Channels.Contains(channel) || Channels.Contains(Exceptions) || Channels.Contains(All))
        {
            Debug.LogError(BuildHeader(channel) + string.Format(format, args));
            var stackTrace = BuildHeader(channel) + " stacktrace: "
                             + StackTraceUtility.ExtractStringFromException(exception);
            // Wrapping the exception puts the header and stack text in the message and keeps the
            // original as the inner exception.
            Debug.LogException(new Exception(stackTrace, exception));
        }
    }

    private static string BuildHeader(Enum channel)
    {
        // Example: Header "Game", time off, channel UI gives "Game[UI]: ".
        return Header + GetTime() + "[" + channel + "]: ";
    }

    private static string GetTime()
    {
        // "FFF" drops trailing zeros, so 500 ms prints as "12:03:07.5".
        return IsUseTimeFormat ? DateTime.Now.ToString("HH:mm:ss.FFF") + " " : string.Empty;
    }
}
