using UnityEngine;

namespace SyroLio.UI {
  /// <summary>
  /// A pop-up that grows from nothing to full size when it opens.
  /// </summary>
  public abstract class UIAnimPopUpController : UIPopUpController {
    private const float kOpenTime = 0.3f;

    public override void OnStart(object[] args) {
      base.OnStart(args);
      transform.localScale = Vector3.zero;
      gameObject.ScaleTo(Vector3.one, kOpenTime, 0f, iTween.EaseType.easeOutBack);
    }
  }
}
