/*
 * Awake registers the controller, takes its args and collects its diagnostics. Start starts the
 * diagnostics and gives each trigger a Finished callback. The call that brings the count to zero
 * runs OnStart(Args) and then OnAfterStart. Update and OnGUI drive the diagnostics. Release
 * detaches the triggers, releases the diagnostics and unregisters from UIManager.
 */
using System.Text;
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI.Diagnostics;

namespace SyroLio.UI {
  /// <summary>
  /// Registers with UIManager on Awake, runs its trigger attributes on Start and, once every
  /// trigger has finished, calls OnStart(Args) and OnAfterStart. Owns the controller's states.
  /// </summary>
  public abstract class UIController : MonoScheduledBehaviour, IStateMachineContainer {
    private UIControllerTriggerAttribute[] _triggers;
    private DiagnosticAttribute[] _diagnostics;
    /// <summary>
    /// With two triggers it starts at 3. If both finish inside OnControllerStart it is then 1, and
    /// Start's own call takes it to 0, so OnStart runs once.
    /// </summary>
    private int _pendingTriggers;

    protected UIController() {
      StateMachine = new StateMachine(this);
    }

    public StateMachine StateMachine { get; private set; }

    public object[] Args { get; private set; }

    public GameObject GameObject {
      get { return gameObject; }
    }

    public virtual void Next(StateCommand previousState) {
    }

    public void LoadScene<T>(params object[] args) where T : UISceneController {
      UIManager.Load(typeof(T), args);
    }

    private void Awake() {
      UIManager.RegisterController(this);
      Args = UIManager.PollArgs(this);
      // Collected in Awake, so the loops in Update, OnGUI and release have an array even before
      // Start.
      _diagnostics = (DiagnosticAttribute[])GetType().GetCustomAttributes(typeof(DiagnosticAttribute), true);
      OnInitialize();
    }

    protected override void Start() {
      base.Start();
      foreach (DiagnosticAttribute diagnostic in _diagnostics) {
        diagnostic.OnStart();
      }

      // One extra count keeps triggers that finish at once from starting the controller early.
      _triggers = (UIControllerTriggerAttribute[])GetType().GetCustomAttributes(typeof(UIControllerTriggerAttribute), true);
      _pendingTriggers = _triggers.Length + 1;
      foreach (UIControllerTriggerAttribute trigger in _triggers) {
        // Set before OnControllerStart, so a trigger that finishes at once still reaches this
        // controller.
        trigger.Finished = OnTriggerFinished;
        trigger.OnControllerStart(this);
      }
      OnTriggerFinished();
    }

    private void OnTriggerFinished() {
      if (--_pendingTriggers == 0) {
        OnStart(Args);
        OnAfterStart();
      }
    }

    protected override void Update() {
      base.Update();
      foreach (DiagnosticAttribute diagnostic in _diagnostics) {
        diagnostic.OnUpdate();
      }
    }

    private void OnGUI() {
      var text = new StringBuilder();
      foreach (DiagnosticAttribute diagnostic in _diagnostics) {
        text.Append(diagnostic.ToString());
      }
      if (text.Length > 0) {
        // All texts are joined with no separator into one fixed box at the top left.
        GUI.Box(new Rect(10, 10, 300, 40), text.ToString());
      }
    }

    protected override void OnReleaseResources() {
      base.OnReleaseResources();
      if (_triggers != null) {
        foreach (UIControllerTriggerAttribute trigger in _triggers) {
          // A trigger finishing after release then reaches no controller.
          trigger.Finished = null;
        }
      }
      foreach (DiagnosticAttribute diagnostic in _diagnostics) {
        diagnostic.OnRelease();
      }
      UIManager.UnregisterController();
    }

    protected virtual void OnInitialize() {
    }

    protected virtual void OnStart(object[] args) {
    }

    internal virtual void OnAfterStart() {
    }
  }
}
