/*
 * Keeps the UI's scene and pop-up state in static members, with a lazily created instance that
 * holds the list of open pop-ups. Load clears the registered controllers, queues the caller's
 * arguments and starts an asynchronous load of the scene named by the type's UISceneNameAttribute.
 * The new scene's controller then takes those arguments through PollArgs and registers itself,
 * which makes it current and raises SceneLoaded. OpenPopUp builds a pop-up from its prefab, closes
 * an existing copy first for singleton types, tracks it and sets its sorting order. Blocker and
 * warning-dialog calls forward to the current scene controller or to the command system.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using SyroLio.Core;
using SyroLio.UI.Commands;

namespace SyroLio.UI {
  public sealed class UIManager {
    /// <summary>
    /// Created on first use by Instance; it carries only the pop-up list, since all other state is
    /// static.
    /// </summary>
    private static UIManager _instance;
    private static UISceneController _currentSceneController;
    /// <summary>
    /// Pushed by RegisterController, popped by UnregisterController and emptied by every Load.
    /// </summary>
    private static Stack<UIController> _controllers;
    /// <summary>
    /// Load pushes and PollArgs pops, so if two loads run before a poll, the later arguments come
    /// out first and the earlier ones stay queued.
    /// </summary>
    private static Stack<object[]> _args;
    private static Type _currentSceneType;

    private readonly List<UIPopUpController> _popUps;

    public static event Action SceneLoaded;
    public static event Action<UIPopUpController> PopUpIsOpen;

    static UIManager() {
      _args = new Stack<object[]>();
      _controllers = new Stack<UIController>();
    }

    private UIManager() {
      _popUps = new List<UIPopUpController>();
    }

    private static UIManager Instance {
      get {
        if (_instance == null) {
          _instance = new UIManager();
        }
        return _instance;
      }
    }

    /// <summary>
    /// Unlike ClosePopUp, deactivates the pop-up's object before destroying it.
    /// </summary>
    private static void OnPopUpClose(UIPopUpController popUp) {
      if (Instance._popUps.Contains(popUp)) {
        Instance._popUps.Remove(popUp);
      }

      popUp.gameObject.SetActive(false);
      UnityEngine.Object.Destroy(popUp.gameObject);
    }

    public static UISceneController CurrentSceneController {
      get {
        return _currentSceneController;
      }
    }

    /// <summary>
    /// Every controller is pushed, but only a scene controller becomes current and fires
    /// SceneLoaded.
    /// </summary>
    internal static void RegisterController(UIController controller) {
      _controllers.Push(controller);

      if (controller is UISceneController) {
        _currentSceneController = (UISceneController)controller;
        if (SceneLoaded != null) {
          SceneLoaded();
        }
      }
    }

    /// <summary>
    /// An empty stack makes this a no-op rather than throwing.
    /// </summary>
    internal static void UnregisterController() {
      if (_controllers.Count > 0) {
        _controllers.Pop();
      }
    }

    /// <summary>
    /// Also makes a scene controller current, so it is reachable before RegisterController runs;
    /// with nothing queued an empty array comes back.
    /// </summary>
    public static object[] PollArgs(UIController controller) {
      if (controller is UISceneController) {
        _currentSceneController = (UISceneController)controller;
      }

      if (_args.Count > 0) {
        return _args.Pop();
      }

      return new object[0];
    }

    public static AsyncOperation Load(Type type) {
      return Load(type, new object[0]);
    }

    /// <summary>
    /// State is reset and the arguments are pushed before the attribute check, so when the
    /// exception is thrown those arguments stay queued for the next PollArgs.
    /// </summary>
    public static AsyncOperation Load(Type type, object[] args) {
      _currentSceneController = null;
      _controllers.Clear();
      _currentSceneType = type;
      _args.Push(args);

      UISceneNameAttribute nameAttribute = GetAttribute<UISceneNameAttribute>(_currentSceneType);
      if (nameAttribute == null) {
        throw new Exception(string.Format("Scene name for type {0} not defined. Use UISceneNameAttribute", _currentSceneType));
      }

      return Application.LoadLevelAsync(nameAttribute.Name);
    }


    #region PopUpController

    /// <summary>
    /// Does not raise the pop-up's Closed event; UIPopUpController.Close raises it itself after
    /// calling this.
    /// </summary>
    public static void ClosePopUp(UIPopUpController controller) {
      if (Instance._popUps.Contains(controller)) {
        Instance._popUps.Remove(controller);
      }
      GameObject.Destroy(controller.gameObject);
    }

    /// <summary>
    /// Searches inherited attributes too and returns the first one of type T, or null when none
    /// match.
    /// </summary>
    private static T GetAttribute<T>(Type type) where T : System.Attribute {
      object[] attrs = type.GetCustomAttributes(true);
      foreach (object attr in attrs) {
        if (attr is T) {
          return attr as T;
        }
      }
      return null;
    }

    public static T OpenPopUp<T>() where T : UIPopUpController {
      return OpenPopUp<T>(new object[0]);
    }

    /// <summary>
    /// SingletoneAttribute is looked up with inherit false, so only an attribute on T itself makes
    /// it a singleton; FindObjectOfType returns one object, so one earlier copy is closed.
    /// </summary>
    public static T OpenPopUp<T>(params object[] args) where T : UIPopUpController {
      bool singleton = false;
      object[] attributes = typeof(T).GetCustomAttributes(false);
      foreach (Attribute attribute in attributes) {
        if (attribute is SingletoneAttribute) {
          singleton = true;
          break;
        }
      }

      if (singleton) {
        UIPopUpController controller = UnityEngine.Object.FindObjectOfType<T>();
        if (controller != null) {
          ClosePopUp(controller);
        }
      }

      // PopUpIsOpen fires before the pop-up is tracked or started, so handlers see it without its
      // OnStart setup.
      T popUp = PrefabFactory.CreateInstance<T>();
      if (PopUpIsOpen != null) {
        PopUpIsOpen(popUp);
      }
      // Added before OnStart. The order comes from the list count: the third open pop-up gets 13,
      // as through the Type overload.
      Instance._popUps.Add(popUp);
      popUp.OnStart(args);

      popUp.SortingOrder = Instance._popUps.Count + 10;

      return popUp;
    }

    /// <summary>
    /// Same steps as the generic overload; the casts throw InvalidCastException if type does not
    /// resolve to a UIPopUpController.
    /// </summary>
    public static UIPopUpController OpenPopUp(Type type, params object[] args) {
      bool singleton = false;
      object[] attributes = type.GetCustomAttributes(false);
      foreach (Attribute attribute in attributes) {
        if (attribute is SingletoneAttribute) {
          singleton = true;
          break;
        }
      }

      if (singleton) {
        UIPopUpController controller = (UIPopUpController)UnityEngine.Object.FindObjectOfType(type);
        if (controller != null) {
          ClosePopUp(controller);
        }
      }

      UIPopUpController popUp = (UIPopUpController)PrefabFactory.CreateInstance(type);
      if (PopUpIsOpen != null) {
        PopUpIsOpen(popUp);
      }
      Instance._popUps.Add(popUp);
      popUp.OnStart(args);

      popUp.SortingOrder = Instance._popUps.Count + 10;

      return popUp;
    }
    #endregion

    public static readonly Type LoadingSceneType = typeof(UISceneController);

    /// <summary>
    /// Does nothing until a scene controller is current; otherwise it disables that scene's event
    /// system.
    /// </summary>
    public static void ShowBlocker(bool withLoadingMessage = true) {
      if (null == _currentSceneController) {
        return;
      }

      _currentSceneController.ShowBlocker();
    }

    public static void HideBlocker() {
      if (null != _currentSceneController) {
        _currentSceneController.HideBlocker();
      }
    }

    /// <summary>
    /// The callback is attached as a responder on the command's async token, so it runs when the
    /// prompt dialog finishes.
    /// </summary>
    public static void ShowWarningDialog(string message, Action<PromptDialogCommand> onPromtDialogClose) {
      MonoLog.LogWarning(MonoLogChannel.ShadowPuzzle, message);
      MonoCommand.Execute<PromptDialogCommand>(new PromptDialogCommand.Parameters(message)).AsyncToken.AddResponder(
        new Responder<PromptDialogCommand>(onPromtDialogClose));
    }

    /// <summary>
    /// Same logging and dialog as the overload above, with no responder attached.
    /// </summary>
    public static void ShowWarningDialog(string message) {
      MonoLog.LogWarning(MonoLogChannel.ShadowPuzzle, message);
      MonoCommand.Execute<PromptDialogCommand>(new PromptDialogCommand.Parameters(message));
    }
  }
}
