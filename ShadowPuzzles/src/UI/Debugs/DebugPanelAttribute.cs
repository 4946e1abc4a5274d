/*
 * Hooks the debug panel into the diagnostics lifecycle: on start, it creates the DebugPanel
 * singleton if none exists and keeps a reference, and on release, it destroys that panel's object.
 */
using SyroLio.Core;
using SyroLio.UI.Diagnostics;
using UnityEngine;

namespace ShadowPuzzles.UI.Debugs
{
	public sealed class DebugPanelAttribute : DiagnosticAttribute
	{
		private DebugPanel _panel;
        
		public override void OnStart()
		{
			if ( null == MonoSingleton<DebugPanel>.Instance )
			{
				MonoSingleton<DebugPanel>.Initialize();
			}
			
			_panel = MonoSingleton<DebugPanel>.Instance;
		}

		public override void OnUpdate()
		{}

		public override void OnRelease()
		{
			if ( null != _panel )
			{
				Object.Destroy( _panel.gameObject );
			}
		}

		/// <summary>
		/// Returns an empty string, so this attribute adds no text wherever its ToString is shown.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
	}
}
