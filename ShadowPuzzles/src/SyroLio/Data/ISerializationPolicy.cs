using System;

namespace SyroLio.Data
{
	/// <summary>
	/// How a Config is written to and read from text.
	/// </summary>
	public interface ISerializationPolicy
	{
		string Extension { get; }

		string Serialize(object value, Type type);

		object Deserialize(string text, Type type);
	}
}
