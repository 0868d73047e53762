namespace Siemens.PluginModel
{
    /// <summary>
    /// Handed to the classes of a plug-in when they are created.
    /// </summary>
    public interface IPluginContext
    {
        IServiceManager ServiceManager { get; }
    }
}
