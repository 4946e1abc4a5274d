/*
 * Makes deep copies through GenericCopier and copies public field values between two objects,
 * which may be of different types. Fields are paired only when both name and field type match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SyroLio.Utils {
  public static class CloneUtils {
    public static TObject Clone<TObject>(TObject obj) {
      return GenericCopier<TObject>.DeepCopy(obj);
    }

    public static object Clone(object obj) {
      return GenericCopier<object>.DeepCopy(obj);
    }

    public static void ApplyAvailableFields(object target, object source) {
      Dictionary<string, FieldInfo> sourceFieldsMap = GetFieldsMap(source);
      Dictionary<string, FieldInfo> targetFieldsMap = GetFieldsMap(target);

      // Source fields with no matching key on the target are skipped; target fields absent from
      // the source keep their values.
      foreach (string key in sourceFieldsMap.Keys) {
        if (!targetFieldsMap.ContainsKey(key)) {
          continue;
        }
        FieldInfo sourceField = sourceFieldsMap[key];
        FieldInfo targetField = targetFieldsMap[key];
        targetField.SetValue(target, sourceField.GetValue(source));
      }
    }

    private static Dictionary<string, FieldInfo> GetFieldsMap(object source) {
      Dictionary<string, FieldInfo> fieldsMap = new Dictionary<string, FieldInfo>();
      foreach (FieldInfo field in source.GetType().GetFields()) {
        // The key joins the name and type, e.g. int field Count gives "Count_System.Int32", so a
        // same-named field of a different type never matches.
        fieldsMap.Add(field.Name + "_" + field.FieldType, field);
      }
      return fieldsMap;
    }
  }
}
