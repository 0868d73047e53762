using Siemens.PluginModel;

namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Class for progress events of the Plugin package search.
  /// </summary>
  public class IPluginProgressSearchResult: ProgressSearchResult
  {
    /// <summary>
    /// Telecommunication plugin.
    /// </summary>
    private IPlugin _plugin = null;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="plugin">The Telecommunication plugin.</param>
    /// <param name="iValue">The progress value.</param>
    /// <param name="iMaximum">The progress maximum.</param>
    public IPluginProgressSearchResult(IPlugin plugin, int iValue, int iMaximum): base(iValue, iMaximum)
    {
      // The plugin is stored as given, possibly null, and exposed only through Plugin.
      _plugin = plugin;
    }

    /// <summary>
    /// Plugin instance property.
    /// </summary>
    /// <returns>Plugin instance.</returns>
    public IPlugin Plugin
    {
      // Read-only; Value and Maximum come from the base class.
      get { return _plugin; }
    }
  }
}
