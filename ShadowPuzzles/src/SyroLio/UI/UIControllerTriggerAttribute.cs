using System;

namespace SyroLio.UI {
  /// <summary>
  /// Holds a controller's start until FinishTrigger is called.
  /// </summary>
  public abstract class UIControllerTriggerAttribute : Attribute {
    internal Action Finished;

    public abstract void OnControllerStart(UIController controller);

    protected void FinishTrigger() {
      Action finished = Finished;
      Finished = null;
      if (finished != null) {
        finished();
      }
    }
  }
}
