/*
 * Tests that host services and plug-in services meet in one service manager. IViewManager plays
 * the host's service and ILookup the plug-in's. LookupService implements ILookup by fetching
 * IViewManager from its context's ServiceManager on each call. The test registers a ViewManager
 * and checks that the static Service.Added event and Service.GetService see it. It then activates
 * the test assembly as a plug-in, resolves and calls ILookup, and unloads the plug-in. Only the
 * plug-in's service disappears; the host service is removed at the end.
 */
using System;
using Siemens.PluginModel;
using Xunit;

namespace Siemens.Platform.Tests
{
    public interface IViewManager
    {
        string Title { get; }
    }

    public interface ILookup
    {
        string Lookup(string sNumber);
    }

    /// <summary>
    /// A plug-in service as the client's plug-ins write them: it takes the context and reaches the
    /// host's services through it.
    /// </summary>
    public class LookupService : ILookup, IService
    {
        private readonly IPluginContext m_context;

        /// <summary>
        /// Only stores the context; services are looked up when Lookup runs, so one registered
        /// after construction is still found.
        /// </summary>
        public LookupService(IPluginContext context)
        {
            m_context = context;
        }

        public string Lookup(string sNumber)
        {
            // GetService gives null for an unregistered type, so without a registered IViewManager
            // the Title call below throws NullReferenceException.
            IViewManager viewManager = (IViewManager)m_context.ServiceManager.GetService(typeof(IViewManager));
            // For example, "123" with the title "main" gives "123@main".
            return sNumber + "@" + viewManager.Title;
        }
    }

    public class PluginModelTests
    {
        private class ViewManager : IViewManager
        {
            public string Title
            {
                get { return "main"; }
            }
        }

        [Fact]
        public void HostAndPluginServicesMeetInTheServiceManager()
        {
            IPluginModel model = Siemens.Platform.PluginModel.GetInstance();
            ViewManager viewManager = new ViewManager();
            object added = null;
            // The handler ignores its arguments and only records that Added fired.
            EventHandler<Siemens.Platform.Services.ServiceEventArgs> handler = delegate { added = viewManager; };
            Siemens.Platform.Services.Service.Added += handler;
            try
            {
                model.ServiceManager.AddService(typeof(IViewManager), viewManager);
            }
            finally
            {
                // Unsubscribed in finally so the static event doesn't keep the handler for later
                // tests.
                Siemens.Platform.Services.Service.Added -= handler;
            }
            Assert.Same(viewManager, added);
            // The static Service class returns the object registered through the model's
            // ServiceManager, so both views share one registry.
            Assert.Same(viewManager, Siemens.Platform.Services.Service.GetService(typeof(IViewManager)));

            Assert.True(model.IsPlugin(typeof(LookupService).Assembly));
            // The plug-in is activated by the assembly's simple name, after which its
            // LookupService answers for ILookup.
            model.ActivatePlugin(typeof(LookupService).Assembly.GetName().Name);
            ILookup lookup = (ILookup)model.ServiceManager.GetService(typeof(ILookup));
            Assert.IsType<LookupService>(lookup);
            Assert.Equal("123@main", lookup.Lookup("123"));

            // Finds the plug-in whose descriptor Id equals that same assembly name.
            IPlugin plugin = Array.Find(model.Plugins, p => p.Descriptor.Id == typeof(LookupService).Assembly.GetName().Name);
            model.UnloadPlugin(plugin);
            Assert.Null(model.ServiceManager.GetService(typeof(ILookup)));
            // Unloading removed only the plug-in's service; the host's IViewManager stays until it
            // is removed explicitly below.
            Assert.Same(viewManager, model.ServiceManager.GetService(typeof(IViewManager)));
            model.ServiceManager.RemoveService(typeof(IViewManager));
        }
    }
}
