namespace SyroLio.Core
{
	/// <summary>
	/// Channels for MonoLog; MonoLog looks up Exceptions, All and Test by name.
	/// </summary>
	public enum MonoLogChannel
	{
		All,
		Test,
		Exceptions,
		AdMobe,
		Advertising,
		Chartboost,
		Configs,
		DownloadManager,
		EditorResolving,
		Facebook,
		InApp,
		Scene,
		Services,
		ShadowPuzzle,
	}
}
