using System;
using System.IO;
using SyroLio.Domain;
using UnityEngine;

namespace SyroLio.Data
{
	/// <summary>
	/// A model kept in a file named fileName + the policy's extension, in the folder of a StorageType.
	/// </summary>
	public abstract class Config<T, TPolicy> : DomainObject
		where T : Config<T, TPolicy>
		where TPolicy : ISerializationPolicy, new()
	{
		private static readonly TPolicy _policy = new TPolicy();

		[NonSerialized]
		private string _fileName;

		protected Config(string fileName)
		{
			_fileName = fileName;
		}

		/// <summary>
		/// Written as T, so a subclass of an abstract T records its own type.
		/// </summary>
		public void Save(StorageType storage)
		{
			Directory.CreateDirectory(GetPath(storage));
			File.WriteAllText(GetFilePath(storage, _fileName), _policy.Serialize(this, typeof(T)));
		}

		public static bool IsExists(StorageType storage, string fileName)
		{
			return File.Exists(GetFilePath(storage, fileName));
		}

		public static T Load(StorageType storage, string fileName)
		{
			T config = (T)_policy.Deserialize(File.ReadAllText(GetFilePath(storage, fileName)), typeof(T));
			((Config<T, TPolicy>)config)._fileName = fileName;
			return config;
		}

		/// <summary>
		/// The folder of the storage: Documents is Application.persistentDataPath.
		/// </summary>
		public static string GetPath(StorageType storage)
		{
			return Application.persistentDataPath;
		}

		private static string GetFilePath(StorageType storage, string fileName)
		{
			return Path.Combine(GetPath(storage), fileName + _policy.Extension);
		}
	}
}
