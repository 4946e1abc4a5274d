using UnityEngine;

namespace SyroLio.UI {
  public static class GameObjectExtensions {
    /// <summary>
    /// Sets the layer of the object and of all its children.
    /// </summary>
    public static void SetLayer(this GameObject go, int layer) {
      go.layer = layer;
      for (int i = 0; i < go.transform.childCount; i++) {
        go.transform.GetChild(i).gameObject.SetLayer(layer);
      }
    }

    /// <summary>
    /// Sets the sorting order of every canvas in the object and its children.
    /// </summary>
    public static void SetOrderLayer(this GameObject go, int order) {
      foreach (Canvas item in go.GetComponentsInChildren<Canvas>(true)) {
        item.sortingOrder = order;
      }
    }
  }
}
