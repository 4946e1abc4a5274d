/*
 * Checks how MonoLog filters messages by enabled channel, prefixes them with a header and channel
 * tag, formats test and exception messages, and how the debug panel writes its log file. Header,
 * time format, channels and the log callback are static, so the constructor sets them before each
 * test, Dispose resets them, and the assembly runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ShadowPuzzles.UI.Debugs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShadowPuzzles.Tests
{
	public sealed class MonoLogTests : IDisposable
	{
		private enum Channel { All, Test, Exceptions, Game, Shop }

		private readonly List<string> _lines = new List<string>();

		public MonoLogTests()
		{
			EngineHost.Reset();
			// Each captured line is the log type, a space, then the message, e.g. "Log H [Game]:
			// coins 5"; the stack trace is dropped.
			Application.RegisterLogCallback((condition, stackTrace, type) => _lines.Add(type + " " + condition));
			MonoLog.Header = "H ";
			MonoLog.IsUseTimeFormat = false;
			MonoLog.Channels.Clear();
		}

		public void Dispose()
		{
			MonoLog.Channels.Clear();
			MonoLog.Header = string.Empty;
			Application.RegisterLogCallback(null);
		}

		[Fact]
		public void TheDebugPanelKeepsEachLogOnceAndAWarningSavesItsFile()
		{
			string documents = TestEngine.Start();
			new DebugPanelAttribute().OnStart();
			TestEngine.Frames(1);
			Debug.LogWarning("panel line");
			// Single fails unless the warning left exactly one log*.txt anywhere under the
			// documents folder.
			string log = File.ReadAllText(Directory.GetFiles(documents, "log*.txt", SearchOption.AllDirectories).Single());
			Assert.Single(Regex.Matches(log, "panel line"));
		}

		[Fact]
		public void OnlyEnabledChannelsAreWrittenWithTheHeader()
		{
			MonoLog.Channels.Add(Channel.Game);
			MonoLog.Log(Channel.Game, "coins 5");
			// Shop is not enabled, so only its warning gets through, and the error with no channel
			// is dropped while Exceptions is off.
			MonoLog.Log(Channel.Shop, "hidden");
			MonoLog.LogWarning(Channel.Shop, "always");
			MonoLog.LogError("no exceptions channel");

			Assert.Equal(new[] { "Log H [Game]: coins 5", "Warning H [Shop]: always" }, _lines);

			_lines.Clear();
			// All lets every channel through, so Shop shows without being added.
			MonoLog.Channels.Add(Channel.All);
			MonoLog.Log(Channel.Shop, "now shown");
			Assert.Equal(new[] { "Log H [Shop]: now shown" }, _lines);
		}

		[Fact]
#pragma warning disable 618
		public void TestLogUsesAFirstStringWithABraceAsTheFormat()
		{
			MonoLog.Channels.Add(Channel.Test);
			MonoLog.Log("level {0} of {1}", 3, 200);
			MonoLog.Log("steps", 7);
			MonoLog.Log("two words", 7);

			// The last two calls have no brace, and the expected lines show how 7 is joined:
			// "steps 7 " with a trailing space, "two words7" with none.
			Assert.Equal(new[] { "Log H [Test]: level 3 of 200", "Log H [Test]: steps 7 ", "Log H [Test]: two words7" }, _lines);
		}
#pragma warning restore 618

		[Fact]
		public void ExceptionsChannelWritesTheErrorAndTheException()
		{
			MonoLog.Channels.Add(Channel.Exceptions);
			MonoLog.LogException(Channel.Shop, new InvalidOperationException("boom"), "failed {0}", "buy");

			Assert.Equal("Error H [Shop]: failed buy", _lines[0]);
			Assert.StartsWith("Exception Exception: H [Shop]:  stacktrace: ", _lines[1]);
			Assert.Contains("boom", _lines[1]);
		}
	}
}
