namespace Siemens.PluginModel
{
    /// <summary>
    /// Describes a plug-in.
    /// </summary>
    public interface IPluginDescriptor
    {
        /// <summary>
        /// The plug-in's id: the simple name of its assembly.
        /// </summary>
        string Id { get; }
    }
}
