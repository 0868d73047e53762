namespace Siemens.OptiClient.Plugins
{
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// This is an abstract base class for the SystemPlugin type.
  /// Inherit from SystemPlugin when you need an OptiClient plug-in which is not on demand, but starts automatically and stops at end.
  /// all time. If you need an OptiClient plug-in which must be started manually please inherit from Plugin instead of SystemPlugin.
  /// </summary>

  public abstract class SystemPlugin: Plugin
  {
    /// <summary>
    /// Constructor: The Constructor uses the base constructor.
    /// </summary>
    /// <param name="param">Parameters object as a reference. </param>
    /// <see cref="Plugin"/>
    public SystemPlugin(Parameter param)
      : base(param)
    {
    }
  }
}
