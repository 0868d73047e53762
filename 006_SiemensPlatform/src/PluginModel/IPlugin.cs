namespace Siemens.PluginModel
{
    /// <summary>
    /// A plug-in assembly loaded into a plug-in model.
    /// </summary>
    public interface IPlugin
    {
        IPluginDescriptor Descriptor { get; }
    }
}
