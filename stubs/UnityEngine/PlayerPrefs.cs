// Stands in for UnityEngine.PlayerPrefs: settings kept in PlayerPrefs.json in Application.persistentDataPath, read on first use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, int> _values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, int> Values
		{
			get
			{
				if (_values == null)
				{
					_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				}
				return _values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		/// <summary>Forgets what was read, so the next use reads the (maybe new) documents folder.</summary>
		internal static void Reset()
		{
			_values = null;
		}
	}
}
