namespace SyroLio.Data
{
	/// <summary>
	/// Where a config file lives: Documents is the writable per-app folder (Application.persistentDataPath),
	/// DataSource the data shipped with the app (Application.dataPath/GameData).
	/// </summary>
	public enum StorageType
	{
		Documents,
		DataSource,
	}
}
