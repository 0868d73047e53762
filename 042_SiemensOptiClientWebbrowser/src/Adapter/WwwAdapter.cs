namespace Siemens.OptiClient.Webbrowser.Adapter
{
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Plugins.Adapters;
    using Siemens.OptiClient.Plugins.Dependencies;
    using Siemens.OptiClient.Plugins.Services;
    using Siemens.OptiClient.Serialization;
    using Siemens.OptiClient.WebbrowserControls.Services;
    using System.Collections.Generic;

    /// <summary>
    /// Provides the WebAccessProvider service, and the Exclusion attribute names the same key.
    /// </summary>
    [Exclusion("WebAccessProvider"), Indication("WebAccessProvider"), WwwDescription, Parameter(typeof(WwwParameters))]
    public class WwwAdapter : Siemens.OptiClient.Plugins.Adapters.Adapter
    {
        private WwwConnectionService m_serviceWwwConnectionService;

        public WwwAdapter(WwwParameters param) : base(param)
        {
        }

        /// <summary>
        /// Returns no services while the adapter is stopped or not yet started.
        /// </summary>
        public override IEnumerable<Service> GetServices()
        {
            if (this.m_serviceWwwConnectionService != null)
            {
                yield return this.m_serviceWwwConnectionService;
            }
        }

        public override void Start()
        {
            // Gets WebbrowserControls.Instance at start; this is null unless the browser plugin
            // started first, and the service then finds the plugin when it is used.
            this.m_serviceWwwConnectionService = new WwwConnectionService(this, WebbrowserControls.Instance);
            base.Start();
            // Web access is there while the adapter runs.
            IsConnected = true;
        }

        public override void Stopp()
        {
            this.m_serviceWwwConnectionService = null;
            base.Stopp();
        }
    }
}
