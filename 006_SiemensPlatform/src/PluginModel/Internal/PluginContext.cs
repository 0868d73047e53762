namespace Siemens.PluginModel.Internal
{
    /// <summary>
    /// The context handed to the classes of a plug-in: the service manager of their model.
    /// </summary>
    internal class PluginContext : IPluginContext
    {
        private readonly IServiceManager _serviceManager;

        public PluginContext(IServiceManager serviceManager)
        {
            _serviceManager = serviceManager;
        }

        public IServiceManager ServiceManager
        {
            get { return _serviceManager; }
        }
    }
}
