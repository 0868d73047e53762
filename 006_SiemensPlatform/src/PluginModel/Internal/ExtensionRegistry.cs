namespace Siemens.PluginModel.Internal
{
    /// <summary>
    /// The extension registry of a plug-in model; no extension point is defined yet.
    /// </summary>
    internal class ExtensionRegistry : IExtensionRegistry
    {
    }
}
