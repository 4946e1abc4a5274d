using SyroLio.Data.Serialization;

namespace SyroLio.Utils
{
	/// <summary>
	/// Deep copy by a JSON round trip of the object's own type.
	/// </summary>
	public static class GenericCopier<T>
	{
		private static readonly JSonSerializationPolicy Policy = new JSonSerializationPolicy();

		public static T DeepCopy(T obj)
		{
			return (T)Policy.Deserialize(Policy.Serialize(obj, obj.GetType()), obj.GetType());
		}
	}
}
