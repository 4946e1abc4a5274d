using UnityEngine.UI;

namespace SyroLio.UI {
  /// <summary>
  /// A button that exposes its caption, the Text under it.
  /// </summary>
  public class ExtendedButton : Button {
    public Text Label {
      get { return GetComponentInChildren<Text>(); }
    }
  }
}
