namespace SyroLio.Data
{
	/// <summary>
	/// Where a config file lives: Documents is the writable per-app folder (Application.persistentDataPath).
	/// </summary>
	public enum StorageType
	{
		Documents,
	}
}
