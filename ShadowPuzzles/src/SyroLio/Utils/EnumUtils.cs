/*
 * Turns strings into enum values: Parse takes integer text or a defined member name and throws
 * otherwise, while ParseSafe takes names only and returns null on failure. A small generic swap
 * helper sits alongside.
 */
using System;

namespace SyroLio.Utils {
  internal static class SwapElements<T> {
    public static void Swap(ref T first, ref T second) {
      T tempValue = first;
      first = second;
      second = tempValue;
    }
  }

  public sealed class EnumUtils {
    public EnumUtils() {
    }

    public static TEnum Parse<TEnum>(string value) {
      return (TEnum)Parse(value, typeof(TEnum));
    }

    public static object Parse(string value, Type enumType) {
      if (!enumType.IsEnum) {
        throw new ArgumentException(string.Format("Provided type '{0}' must be an Enum", enumType), "T");
      }

      int intValue;
      // Integer text is converted even when no member has that value: "42" becomes (TEnum)42.
      if (int.TryParse(value, out intValue)) {
        return Enum.ToObject(enumType, intValue);
      }

      // IsDefined compares names case-sensitively, so despite ignoreCase below, "red" fails where
      // only "Red" is defined.
      if (Enum.IsDefined(enumType, value)) {
        return Enum.Parse(enumType, value, true);
      }

      throw new Exception(string.Format("Unable to parse enum of type '{0}' from value '{1}'", enumType, value));
    }

    public static T? ParseSafe<T>(string enumString) where T : struct {
      object enumObject = ParseSafe(enumString, typeof(T));
      if (enumObject != null) {
        return (T)enumObject;
      }
      return null;
    }

    /// <summary>
    /// A numeric string is rejected here, unlike Parse. A non-enum type or a null string makes
    /// IsDefined throw outside the try.
    /// </summary>
    public static object ParseSafe(string enumString, Type enumType) {
      if (Enum.IsDefined(enumType, enumString)) {
        try {
          return Enum.Parse(enumType, enumString, true);
        }
        catch {
        }
      }
      return null;
    }
  }
}
