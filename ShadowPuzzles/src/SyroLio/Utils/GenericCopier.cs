using SyroLio.Data.Serialization;

namespace SyroLio.Utils {
  /// <summary>
  /// Deep copy by a JSON round trip of the object's own type.
  /// </summary>
  public static class GenericCopier<T> {
    private static readonly JSonSerializationPolicy _policy = new JSonSerializationPolicy();

    public static T DeepCopy(T obj) {
      return (T)_policy.Deserialize(_policy.Serialize(obj, obj.GetType()), obj.GetType());
    }
  }
}
