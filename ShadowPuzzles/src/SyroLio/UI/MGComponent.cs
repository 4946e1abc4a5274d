using SyroLio.Core;

namespace SyroLio.UI {
  /// <summary>
  /// Base of the UI components: OnStart runs once on Unity Start, OnUpdate every frame.
  /// </summary>
  public class MGComponent : MonoScheduledBehaviour {
    protected override void Start() {
      base.Start();
      OnStart();
    }

    protected override void Update() {
      base.Update();
      OnUpdate();
    }

    protected virtual void OnStart() {
    }

    protected virtual void OnUpdate() {
    }
  }
}
