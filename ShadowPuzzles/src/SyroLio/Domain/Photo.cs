using System.IO;
using UnityEngine;

namespace SyroLio.Domain
{
	/// <summary>
	/// A photo kept in the documents folder under FileName.
	/// </summary>
	public sealed class Photo
	{
		public readonly string FileName;

		public static string GetFilePath(Photo photo)
		{
			return Path.Combine(Application.persistentDataPath, photo.FileName);
		}
	}
}
