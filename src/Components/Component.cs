using System;

using Draranor.ScreenSaver;

namespace Draranor.Components {
  /// <summary>
  /// An abstract base class for all screensaver components.  This handles boilerplate name functions.
  /// </summary>
  public abstract class Component {
    /// <summary>
    /// Creates a new Component, registering it to the list of components immediately afterwards.
    /// </summary>
    /// <param name="name">Name of this component.</param>
    public Component(String name)
      : this(name, true) { }

    /// <summary>
    /// Creates a new Component, registering it to the component list when registered is true.
    /// </summary>
    /// <param name="name">Name of this component.</param>
    /// <param name="registered">Set to false to prevent registration.</param>
    public Component(String name, Boolean registered) {
      // The name is set first so it is already available once this component is registered.
      this.name = name;
      // Registration runs inside the base constructor, so the list receives this component before
      // any derived constructor body has run.
      if (registered)
        Draranor.ScreenSaver.ScreenSaver.register(this);
    }

    /// <summary>
    /// Retrives the name of this component.
    /// </summary>
    /// <returns>This component's name as provided by the constructor.</returns>
    public String getName() {
      return this.name;
    }

    protected String name;
  }
}
