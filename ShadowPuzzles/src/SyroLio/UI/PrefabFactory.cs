using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SyroLio.UI {
  /// <summary>
  /// Instantiates prefabs from Resources; a component's prefab is named after its type.
  /// </summary>
  public static class PrefabFactory {
    public static T CreateInstance<T>() where T : Component {
      return (T)CreateInstance(typeof(T));
    }

    public static Component CreateInstance(Type type) {
      return InstatiatePrefab(type.Name).GetComponent(type);
    }

    public static GameObject InstatiatePrefab(string resourcesPath) {
      return (GameObject)Object.Instantiate(Resources.Load(resourcesPath));
    }
  }
}
