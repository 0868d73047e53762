namespace Siemens.PluginModel
{
    /// <summary>
    /// Marks a class of a plug-in as a service: activating the plug-in creates it and registers
    /// it under the interfaces it implements.
    /// </summary>
    public interface IService
    {
    }
}
