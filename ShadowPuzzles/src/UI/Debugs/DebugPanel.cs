/*
 * Runs an on-screen debug overlay drawn with IMGUI. A small corner button cycles the panel through
 * hidden, a helper-button column, and a full console view that pages through captured log text.
 * Unity log messages reach LogCallback, which appends them to the console log, copies tagged
 * in/out lines into a separate protocol log and tints the corner button for warnings and errors.
 * Non-plain entries are also written to a file. The console can be cleared, copied to the
 * clipboard or sent as an email draft, and the protocol log is only included in the copy and the
 * email.
 */
using System;
using System.IO;
using System.Reflection;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.UI;
using UnityEngine;

namespace ShadowPuzzles.UI.Debugs
{
	[CustomInitializedMono]
	public class DebugPanel : MonoSingleton<DebugPanel>
	{
		#region Private classes

		/// <summary>
		/// Paging and scroll state for one log buffer. Page is a zero-based index into the pages
		/// built by SplitByCountRows.
		/// </summary>
		private class ConsoleParams
		{
			public Vector2 Scroll;

			public int Page;

			public string Log;

			public bool NeedMoveToEnd;

			public ConsoleParams()
			{
				NeedMoveToEnd = true;
				Page = 0;
				Log = string.Empty;
			}

			/// <summary>
			/// Width and Height read the screen size on each access, so the layout follows
			/// resolution changes.
			/// </summary>
			public float Width
			{
				get { return Screen.width; }
			}

			public float Height
			{
				get { return Screen.height; }
			}
		}

		#endregion

		#region Constants

		public enum DebugPanelState
		{
			Deactivate,
			ShowHelpers,
			Activate,
		}

		/// <summary>
		/// Used as the number of lines per console page in SplitByCountRows, and also as a width
		/// margin for the panel box.
		/// </summary>
		private const int kMaxCountLogSymbols = 100;

		#endregion

		#region Fields

		private DebugPanelState _state;

		#endregion

		#region Private fields

		private GUIStyle _buttonStyle;

		private readonly ConsoleParams _console;

		/// <summary>
		/// Collects only the tagged in/out lines. It is never drawn, but it is appended to the Copy
		/// and Send log output.
		/// </summary>
		private readonly ConsoleParams _protocol;

		private string _message = string.Empty;

		/// <summary>
		/// Captured once per instance. SaveLogs builds its file name from it, so every save in a
		/// session targets the same file.
		/// </summary>
		private readonly DateTime _sessionTime = DateTime.Now;

		#endregion

		#region Properties

		public DebugPanelState State
		{
			get { return _state; }
			// The blocker is shown only on entering Activate and hidden only on leaving it, so
			// repeated assignments of the same state don't stack blockers. Any assignment also
			// makes the console jump to its last page.
			set
			{
				if ( DebugPanelState.Activate == _state &&
					DebugPanelState.Activate != value )
				{
					UIManager.HideBlocker();
				}

				if ( DebugPanelState.Activate != _state &&
					DebugPanelState.Activate == value )
				{
					UIManager.ShowBlocker( true );
				}

				_state = value;
				_console.NeedMoveToEnd = true;
			}
		}

		#endregion

	    public DebugPanel()
		{
			_console = new ConsoleParams();
		    _protocol = new ConsoleParams();
		}

		#region Private

		protected override void OnStart()
		{
			base.OnStart();
            // Only the main-thread callback is registered, so each message is logged once and the
            // log and the button style are touched from the main thread alone.
            Application.RegisterLogCallback(LogCallback);
        }

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
		    Application.RegisterLogCallback(null);
        }

		/// <summary>
		/// Created on first use inside OnGUI, where GUI.skin can be read. Until then, ButtonColor
		/// reads as white and ignores writes.
		/// </summary>
		private GUIStyle GetButtonStyle()
		{
			if ( null == _buttonStyle )
			{
				_buttonStyle = new GUIStyle( GUI.skin.button );
				_buttonStyle.fontSize = 20;
			}
			return _buttonStyle;
		}

		private Color ButtonColor
		{
			get { return _buttonStyle != null ? _buttonStyle.normal.textColor : Color.white; }
			set
			{
				// Colour changes before the style exists are dropped, so a warning logged before
				// the first OnGUI leaves no tint.
				if ( _buttonStyle != null )
				{
					_buttonStyle.normal.textColor = value;
					_buttonStyle.active.textColor = value;
					_buttonStyle.focused.textColor = value;
					_buttonStyle.hover.textColor = value;
				}
			}
		}

		private void OnGUI()
		{
			var oldBackgroundColor = GUI.backgroundColor;
			// The background is cleared only for the corner button and restored right after, so
			// the other controls keep the normal skin.
			GUI.backgroundColor = Color.clear;
			const float relativeScreenSize = 0.05f;

			// The button sits at the bottom-left, 0.1 of the screen height wide and 0.06 tall. On
			// a 1000-pixel-high screen, that is 100 by 60 at y = 940.
			if ( GUI.Button( new Rect( 0, Screen.height - Screen.height * ( relativeScreenSize * 1.2f ), Screen.height * relativeScreenSize * 2,
									 Screen.height * relativeScreenSize * 1.2f ), "...", GetButtonStyle() ) )
			{
				// State++ stores the next value and yields the old one. From Deactivate it goes to
				// ShowHelpers, and from ShowHelpers to Activate, which shows the blocker. From
				// Activate it steps past the enum, which hides the blocker, and the old value
				// matches so the state resets to Deactivate.
				if ( ( int )State++ >= ( int )DebugPanelState.Activate )
				{
					State = DebugPanelState.Deactivate;
				}
			}
			GUI.backgroundColor = oldBackgroundColor;

			if ( DebugPanelState.ShowHelpers == State )
			{
				DrawHelpers();
			}

			if ( DebugPanelState.Activate != State )
			{
				return;
			}
			int width = Screen.width;
			int height = Screen.height;
			GUI.Box( new Rect( 50, 40, width - kMaxCountLogSymbols, height - 50 ), "Debug Panel" );
			GUILayout.BeginArea( new Rect( 60, 60, width - 120, height - 200 ) );
			GUILayout.BeginHorizontal();

            GUILayout.EndHorizontal();
			GUILayout.EndArea();

			DrawConsole( _console );
		}
		
		/// <summary>
		/// Same tagging as LogCallback, for messages that don't go through Unity's log. Only tagged
		/// messages are kept, and only in the protocol log.
		/// </summary>
		public void LogInOut(string message)
		{
            string inOutMessage = message;

            if (inOutMessage.Contains(" [Out]:") || inOutMessage.Contains(" [In]:"))
            {
                // For example, "net [Out]: ping" splits on "]:" into "net [Out" and " ping", and
                // is stored as the prefix, the time, then "[Out]: ping". Only the text between the
                // first and second "]:" is kept.
                string[] logParts = inOutMessage.Split(new[] { "]:" }, StringSplitOptions.None);
				string logName = inOutMessage.Contains(" [Out]:") ? "[Out]:" : "[In]:";
                inOutMessage = string.Format("LazerTag {0} {1}{2}", DateUtils.ToHHmmssFFF(DateTime.Now), logName, logParts[1] );
                _protocol.Log += inOutMessage + "\n";
            }
        }

        private void LogCallback( string condition, string stackTrace, LogType type )
		{
            if (type == LogType.Log)
            {
                _console.Log += type + ":\n" + condition + "\n";

			    if ( condition.Contains( " [Out]:" ) || condition.Contains( " [In]:" ) )
			    {
				    var logParts = condition.Split( new[] {"]:"}, StringSplitOptions.None );
					var logName = condition.Contains( " [Out]:" ) ? "[Out]:" : "[In]:";
				    condition = string.Format( "LazerTag {0} {1}{2}", DateUtils.ToHHmmssFFF(DateTime.Now), logName, logParts[1] );
				    _protocol.Log += condition + "\n";
			    }
            }
            else
            {
                // The serialization-layout message is neither stored nor saved, but it still tints
                // the button below.
                bool needToSave = !condition.Contains("A script behaviour has a different serialization layout when loading.");

                if (needToSave)
                {
                    _console.Log += type + ":\n" + condition + "\n" + stackTrace + "\n";
                }
                // Red wins over yellow: a warning never downgrades a button that an error already
                // turned red.
                if (type == LogType.Warning && ButtonColor != Color.red)
                {
                    ButtonColor = Color.yellow;
                }
                if (type != LogType.Log && type != LogType.Warning)
                {
                    ButtonColor = Color.red;
                }
                if (needToSave)
                {
                    // Only non-plain entries trigger a save, and each save rewrites the session
                    // file with the whole console log.
                    SaveLogs();
                }
            }
			// Auto-follow stays on only when the viewer is already on the last page. Someone
			// reading an earlier page isn't jumped away by new entries.
			_console.NeedMoveToEnd = (_console.Page == SplitByCountRows( _console.Log, kMaxCountLogSymbols ).Length - 1);
		}

		/// <summary>
		/// Example: 250 lines at 100 per page gives ceil(2.5) = 3 pages of 100, 100 and 50 lines.
		/// An empty string still splits into one empty line, so the result always has at least one
		/// page.
		/// </summary>
		private string[] SplitByCountRows( string strValue, int splitCountRows )
		{
			var splitedByLine = strValue.Split( '\n' );
			int retValesCount = ( int )Mathf.Ceil( splitedByLine.Length / ( float )splitCountRows );
			retValesCount = Mathf.Max( 1, retValesCount );

			var resultStrings = new string[retValesCount];
			for ( int i = 0; i < retValesCount; ++i )
			{
				resultStrings[i] = String.Join( "\n", splitedByLine, i * splitCountRows, Mathf.Min( splitCountRows, splitedByLine.Length - i * splitCountRows ) );
			}

			return resultStrings;
		}

		private void DrawConsole( ConsoleParams console )
		{
			GUILayout.BeginArea( new Rect( 60, 80, console.Width - 120, console.Height - 100 ) );
			console.Scroll = GUILayout.BeginScrollView( console.Scroll );			
            string [] rows = SplitByCountRows( console.Log, kMaxCountLogSymbols );
		    if ( console.NeedMoveToEnd )
		    {
			console.NeedMoveToEnd = false;
			console.Page = rows.Length - 1;
		    }
		    // Clamping keeps Page valid after Clear shrinks the log, so rows[console.Page] can't
		    // go out of range.
		    console.Page = Mathf.Clamp( console.Page, 0, rows.Length - 1 );
			GUILayout.Label( rows[console.Page] );
			GUILayout.EndScrollView();
			GUILayout.EndArea();

			float width = 80;
			float height = 60;
		    // Previous and Next are drawn only when there is a page in that direction, so paging
		    // never leaves the valid range.
		    if ( console.Page > 0 && GUI.Button( new Rect( console.Width - 160, console.Height - 340, width, height ), "Previous" ) )
			    {
				console.Page--;
			    }
			if ( console.Page < rows.Length - 1 && GUI.Button( new Rect( console.Width - 160, console.Height - 240, width, height ), "Next" ) )
			    {
				console.Page++;
			    }
			if ( GUI.Button( new Rect( console.Width - 160, console.Height - 150, width, height ), "Clear" ) )
			    {
                ButtonColor = Color.white;
                console.Log = string.Empty;
			    }
		    if ( GUI.Button( new Rect( console.Width - 160, console.Height - 70, width, height ), "Copy" ) )
			    {
			    Type type = typeof( GUIUtility );
			    string textToWrite = console.Log + "\n\nProtocol\n" + _protocol.Log;
			    // Writes the console and protocol logs to the static systemCopyBuffer property of
			    // GUIUtility, looked up with non-public binding flags, then saves the console log
			    // to file.
			    PropertyInfo property = type.GetProperty( "systemCopyBuffer", BindingFlags.NonPublic | BindingFlags.Static );
			    property.SetValue( null, textToWrite, null );
			    SaveLogs();
			console.Log += "\nCopy success";
			    }
		}

		public void SaveLogs()
		{
            string path = Config<AppModel, SyroLio.Data.Serialization.JSonSerializationPolicy>.GetPath( StorageType.Documents );
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Slashes and colons from the short date and time strings are replaced with
            // underscores so they can sit in a file name. File.CreateText overwrites an existing
            // file.
            path = Path.Combine( path, string.Format( "log{0}__({1}).txt", _sessionTime.ToShortDateString().Replace( "/", "_" ), _sessionTime.ToShortTimeString().Replace( ":", "_" ) ) );
			using ( StreamWriter sw = File.CreateText( path ) )
			{
				sw.Write( _console.Log );
			}
			MonoLog.Log( MonoLogChannel.Configs, "Saving log " + path );
		}

        #endregion

		#region Private methods

		private bool DrawButton( string message, int i )
		{
			const float relativeScreenSize = 0.05f;
			float height = Screen.height * relativeScreenSize * 2;
			float width = Screen.height * relativeScreenSize * 4;
			const float padding = 10;

			float yShift = Screen.height * 0.3f;
			// Buttons fill columns of six from the bottom up. For i = 7, the column is 1, so x =
			// width + 10, and the row becomes 7 - 6 + 1 = 2, placed two steps above the base that
			// sits 30% of the screen height from the bottom.
			float xShift = Mathf.Floor( i / 6 ) * width + padding * Mathf.Floor( i / 6 );
			i = i - Mathf.FloorToInt( i / 6 ) * 6 + 1;

			return GUI.Button( new Rect( xShift, Screen.height - height * i - yShift - padding * i, width, height ),
			                  message );
		}

		private bool DrawHalfSizedButton( string message, int i )
		{
			const float relativeScreenSize = 0.05f;
			float width = Screen.height * relativeScreenSize * 2;
			float height = Screen.height * relativeScreenSize * 1.4f;

			float widthAll = Screen.height * relativeScreenSize * 4;
			const float padding = 10;

			float yShift = Screen.height * 0.3f;
			float xShift = Mathf.Floor( i / 6 ) * widthAll + padding * Mathf.Floor( i / 6 );
			i = i - Mathf.FloorToInt( i / 6 ) * 6 + 1;

			return GUI.Button( new Rect( xShift, Screen.height - width * i - yShift - padding * i, widthAll, height ),
							  message );
		}

		/// <summary>
		/// Lays out like DrawButton, using 0.1 of the screen height as the row step and shifting
		/// down by 0.065 of it. It returns the edited text, which DrawHelpers stores back into
		/// _message.
		/// </summary>
		private string DrawLabel( string message, int i )
		{
			const float relativeScreenSize = 0.05f;
			float width = Screen.height * relativeScreenSize * 2;
			float height = Screen.height * relativeScreenSize * 0.7f;
			float widthAll = Screen.height * relativeScreenSize * 4;
			const float padding = 10;

			float yShift = Screen.height * 0.3f;
			float xShift = Mathf.Floor( i / 6 ) * widthAll + padding * Mathf.Floor( i / 6 );
			i = i - Mathf.FloorToInt( i / 6 ) * 6 + 1;

			return GUI.TextField( new Rect( xShift, Screen.height - width * i - yShift - padding * i + Screen.height * relativeScreenSize * 1.3f, widthAll, height ), message );
		}

		private void DrawHelpers()
		{
			int i = 0;

			if ( DrawButton( "Send log", i++ ) )
			{
				OnSendLog();
			}

			// Besides destroying the panel, this narrows logging to the Exceptions channel alone.
			if ( DrawButton( "Destroy debug", i++ ) )
			{
				Destroy( gameObject );
				MonoLog.Channels.Clear();
				MonoLog.Channels.Add( MonoLogChannel.Exceptions );
			}

			_message = DrawLabel( _message, i++ );
		}

		private void OnSendLog()
		{
			string email = WWW.EscapeURL( "debug.logs@studio.example" );
			// With no client version configured, the current time stands in for the version in the
			// subject and body.
			string version = string.IsNullOrEmpty( AppConfig.ClienVersion ) ? DateTime.Now.ToString() : AppConfig.ClienVersion;
			string subject = Uri.EscapeDataString( "Logs " + version );
			
			string bodyStr = _console.Log + "\n\nProtocol\n" + _protocol.Log + "\n\nDate:" + DateTime.Now + "\nVersion:" + version;
			// The subject and body are escaped with Uri.EscapeDataString so newlines and symbols
			// survive inside the mailto URL.
			string body = Uri.EscapeDataString( bodyStr );
			string mailToStr = string.Format( "mailto:{0}?subject={1}&body={2}&attachment=", email, subject, body );
			Application.OpenURL( mailToStr );
		}

		private static string FormatDigit( int value )
		{
			return string.Format( "{0}{1}", value < 10 ? "0" : string.Empty, value );
		}

		#endregion
	}
}
