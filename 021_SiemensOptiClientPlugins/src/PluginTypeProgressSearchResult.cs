namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Class for progress events of the ImplPlugin plugin search.
  /// </summary>
  public class PluginTypeProgressSearchResult: ProgressSearchResult
  {
    /// <summary>
    /// Plugin type.
    /// </summary>
    private PluginType _pluginType = null;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pluginType">The Base plugin.</param>
    /// <param name="iValue">The progress value.</param>
    /// <param name="iMaximum">The progress maximum.</param>
    public PluginTypeProgressSearchResult(PluginType pluginType, int iValue, int iMaximum): base(iValue, iMaximum)
    {
      // The plugin type is stored as given, possibly null.
      _pluginType = pluginType;
    }

    /// <summary>
    /// Plugin type property.
    /// </summary>
    /// <returns>PluginType instance.</returns>
    public PluginType PluginType
    {
      // Read-only; Value and Maximum come from the base class.
      get { return _pluginType; }
    }
  }
}
