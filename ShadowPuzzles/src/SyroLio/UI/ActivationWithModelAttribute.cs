using System;

namespace SyroLio.UI {
  /// <summary>
  /// Keeps the component's GameObject active only while its Model is set.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActivationWithModelAttribute : Attribute {
  }
}
