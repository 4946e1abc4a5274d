using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace SyroLio.Core
{
	/// <summary>
	/// Downloads args[0], a DynamicImage: Download starts LoadURL, which stores the bytes under File.FileName in
	/// the documents folder and finishes the command.
	/// </summary>
	public abstract class DownloadManagerCommand : StateCommand
	{
		public DynamicImage File { get; private set; }

		protected abstract void Download();

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			File = (DynamicImage)args[0];
			Download();
		}

		protected IEnumerator LoadURL(string url)
		{
			using (HttpClient client = new HttpClient())
			{
				Task<byte[]> download = client.GetByteArrayAsync(url);
				while (!download.IsCompleted)
					yield return null;

				if (download.Status != TaskStatus.RanToCompletion)
				{
					MonoLog.Log(MonoLogChannel.DownloadManager, "Unable to download " + url);
					FinishCommand(false);
					yield break;
				}

				System.IO.File.WriteAllBytes(Path.Combine(Application.persistentDataPath, File.FileName), download.Result);
				FinishCommand(true);
			}
		}
	}
}
