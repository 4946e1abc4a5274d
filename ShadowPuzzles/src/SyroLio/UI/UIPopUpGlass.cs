/*
 * Dims the screen behind a pop-up: when started it fades a black background from alpha 0 to 0.6
 * over half a second and reports taps on it through Clicked. The tap listener is added in OnStart
 * and removed, along with any running tween, in OnReleaseResources.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using SyroLio.Core;
using SyroLio.Extentions;

namespace SyroLio.UI {
  public sealed class UIPopUpGlass: MGComponent
  {
    private const float kStartFadeValue = 0.0f;
    private const float kEndFadeValue = 0.6f;
    private const  float kFadeAnimTime = 0.5f;

    [SerializeField]
    private Image _imgBackground;
    [SerializeField]
    private Button _btnBacground;

    public Action<UIPopUpGlass> Clicked;

    #region Unity Handlers
    protected override void OnStart()
    {
      base.OnStart();
      _btnBacground.onClick.AddListener(OnClickGlass);
      StartFadeAnim();
    }
    protected override void OnReleaseResources()
    {
      base.OnReleaseResources();
      _btnBacground.onClick.RemoveListener(OnClickGlass);
      StopFadeAnim();
    }
    #endregion

    #region Public Methods
    public void SetInvisible() {
      _imgBackground.color = new Color(0f, 0f, 0f, 0f);
    }
    #endregion

    #region Private Methods

    private void OnClickGlass()
    {
      ActionUtils.SafeInvoke(Clicked, this);
    }

    private void StartFadeAnim()
    {
      // Sets alpha to zero right away, so the image starts transparent before the first tween
      // update.
      OnFadeValueUpdate(kStartFadeValue);
      gameObject.ValueTo(kStartFadeValue, kEndFadeValue, iTween.EaseType.linear, kFadeAnimTime, 0f, OnFadeValueUpdate);
    }

    private void StopFadeAnim()
    {
      // Stops every iTween on this game object, not just the fade.
      iTween.Stop(gameObject);
    }

    private void OnFadeValueUpdate(float value)
    {
      _imgBackground.color = new Color(0f, 0f, 0f, value);
    }

    #endregion
  }
}
