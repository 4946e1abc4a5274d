/*
 * Defines the attribute that names the Unity scene UIManager.Load opens for a controller type, and
 * the base class for scene controllers. On initialization a scene controller captures the current
 * EventSystem and creates a PopUpCamera. The blocker disables that EventSystem, which stops all UI
 * input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using SyroLio.Core;
using SyroLio.Core.Cameras;

namespace SyroLio.UI {
  public sealed class UISceneNameAttribute : System.Attribute {
    public readonly string Name;

    public UISceneNameAttribute(string name) {
      Name = name;
    }
  }

  public abstract class UISceneController : UIController {
    private EventSystem _eventSystem;

    protected override void OnInitialize() {
      base.OnInitialize();
      // Captured once; if no EventSystem exists yet it stays null, so the blocker calls do nothing
      // and IsShowedBlocker is false.
      _eventSystem = EventSystem.current;

      PrefabFactory.CreateInstance<PopUpCamera>();
    }

    internal override void OnAfterStart() {
      base.OnAfterStart();
    }

    /// <summary>
    /// Sealed so base Update always runs before the subclass's OnUpdate.
    /// </summary>
    protected sealed override void Update() {
      base.Update();
      OnUpdate();
    }

    public void ShowBlocker() {
      if (null != _eventSystem) {
        _eventSystem.enabled = false;
      }
    }

    public void HideBlocker() {
      if (null != _eventSystem) {
        _eventSystem.enabled = true;
      }
    }

    public bool IsShowedBlocker {
      get {
        return null != _eventSystem && !_eventSystem.enabled;
      }
    }

    protected virtual void OnUpdate() {
    }
  }
}
