using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using SyroLio.Core;
using SyroLio.Core.Cameras;
using SyroLio.UI.Commands;

namespace SyroLio.UI {
  /// <summary>
  /// This class is base for all pop-ups you need to be. I recommend create new controllers
  /// </summary>
  public abstract class UIPopUpController: MonoScheduledBehaviour
  {
    protected UIPopUpController()
    {
    }

    public event Action<UIPopUpController> Closed;

    /// <summary>
    /// Writes straight to the child canvas. UIManager sets it only after OnStart has run.
    /// </summary>
    internal int SortingOrder
    {
      get { return PopUpCanvas.sortingOrder; }
      set { PopUpCanvas.sortingOrder = value; }
    }

    private Canvas _popUpCanvas;

    /// <summary>
    /// Uses the first Canvas found in children and caches it once found.
    /// </summary>
    public Canvas PopUpCanvas {
      get {
        if (_popUpCanvas == null)
          _popUpCanvas = GetComponentInChildren<Canvas>();
        return _popUpCanvas;
      }
    }

    private bool _isStarted;
    private bool _isClosed;

    #region Unity Handlers

    protected virtual void OnEnable()
    {
      // Needs a PopUpCamera in the scene when enabled, and fails if there is none.
      // UISceneController creates one on initialize.
      PopUpCanvas.worldCamera = FindObjectOfType<PopUpCamera>().camera;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Use this methods instead of Start()
    /// </summary>
    /// <param name="args"></param>
    ///
    public virtual void OnStart(object[] args)
    {
      // Overrides must call base. Close does nothing until this flag is set, and the glass and
      // close-button wiring happen here.
      _isStarted = true;
      AddGlass();
      _btnClose.onClick.AddListener(() =>
      {
        SoundManager.Instance.PlayTapEffect();
      });
      _btnClose.onClick.AddListener(Close);
    }

    [SerializeField]
    private Button _btnClose;

    static UnityAction bt;

    protected override void OnReleaseResources()
    {
      base.OnReleaseResources();
      // Drops the listeners added in OnStart.
      _btnClose.onClick.RemoveAllListeners();
    }

    #endregion

    /// <summary>
    /// Runs at most once and only after OnStart. The flag is set first, so calls from
    /// BeforePopUpClose or Closed handlers return early.
    /// </summary>
    protected virtual void Close()
    {
      if (!_isClosed && _isStarted)
      {
        _isClosed = true;
        BeforePopUpClose();
        UIManager.ClosePopUp(this);
        if (Closed != null)
        {
          Closed(this);
        }
      }
    }

    /// <summary>
    /// Use this property for return result after closing pop-up.
    /// </summary>
    public virtual object Result { get { return string.Empty; } }

    /// <summary>
    /// Calling, when user call close method.
    /// </summary>
    protected virtual void BeforePopUpClose() { }

    private void AddGlass()
    {
      UIPopUpGlass glass = PrefabFactory.CreateInstance<UIPopUpGlass>();
      glass.transform.SetParent(PopUpCanvas.transform, false);
      // First sibling draws behind the pop-up content.
      glass.transform.SetAsFirstSibling();
    }
  }
}
