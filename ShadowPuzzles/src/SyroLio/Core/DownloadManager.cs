using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
	/// <summary>
	/// Knows which command downloads each kind of DynamicImage.
	/// </summary>
	public sealed class DownloadManager : MonoSingleton<DownloadManager>
	{
		private readonly Dictionary<Type, Type> _commandTypes = new Dictionary<Type, Type>();

		public void RegisterType<TFile, TCommand>()
			where TFile : DynamicImage
			where TCommand : DownloadManagerCommand
		{
			_commandTypes[typeof(TFile)] = typeof(TCommand);
		}
	}
}
