namespace Siemens.PluginModel
{
    /// <summary>
    /// The registry of the extensions plug-ins contribute to the host.
    /// </summary>
    public interface IExtensionRegistry
    {
    }
}
