/*
 * Ties a component to one Observable model. Setting Model moves the observer from the old model to
 * the new one, then calls OnApplyModel with the new value, null included. If the new value is not
 * null, it also calls OnModelChanged. Each later SetChanged on the model calls OnModelChanged
 * again, and release removes the observer.
 */
using SyroLio.Core;

namespace SyroLio.UI {
  /// <summary>
  /// A component that shows a model: setting Model applies it and follows its SetChanged calls.
  /// </summary>
  public abstract class MGComponentWithModel<T> : MGComponent, IObserver where T : Observable {
    private T _model;

    public T Model {
      get { return _model; }
      set {
        if (_model != null) {
          _model.RemoveObserver(this);
        }
        _model = value;
        if (_model != null) {
          _model.AddObserver(this);
        }
        // Checked with inheritance, so a marked base class also hides its subclasses when Model is
        // null.
        if (GetType().IsDefined(typeof(ActivationWithModelAttribute), true)) {
          gameObject.SetActive(_model != null);
        }
        OnApplyModel(_model);
        if (_model != null) {
          OnModelChanged(_model);
        }
      }
    }

    void IObserver.OnObjectChanged(Observable observable) {
      // Passes the stored model rather than the notifying observable.
      OnModelChanged(_model);
    }

    protected virtual void OnApplyModel(T model) {
    }

    protected virtual void OnModelChanged(T model) {
    }

    protected override void OnReleaseResources() {
      base.OnReleaseResources();
      if (_model != null) {
        _model.RemoveObserver(this);
      }
    }
  }
}
