/*
 * Builds a SIP service provider that gives its base class a VirtualServiceProvider made from the
 * same parameters, and adds virtual sound and video services. Both virtual services receive this
 * provider instance when they are constructed. GetServices then offers the base audio connection
 * service first, followed by the sound service and the video service. The Parameter attribute
 * pairs this provider with VirtualSIPFunctionalParameters.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Communication.VirtualSipServiceProvider.VideoService;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.OptiClient.Plugins.Dependencies;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SIPFunctional;
using System.Collections.Generic;

namespace Siemens.OptiClient.Communication.VirtualSipServiceProvider
{
    [System.CLSCompliant(false)]
    [Parameter(typeof(VirtualSIPFunctionalParameters))]
    [VirtualSipServiceProviderDescription]
    [Indication("SipServiceProvider")]
    [Exclusion("SipServiceProvider")]
    public class VirtualSipServiceProvider : SipServiceProvider.SipServiceProvider
    {
        #region Private fields
        private VirtualSoundService m_virtualSoundService;
        private VirtualVideoService m_virtualVideoService;
        #endregion

        #region Private properties
        private VirtualServiceProvider VirtualServiceProvider
        {
            // The "as" cast gives null rather than throwing when the base holds another provider
            // type; this class's constructor always passes a VirtualServiceProvider.
            get { return ServiceProvider as VirtualServiceProvider; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="sipServiceProviderParameters">Parameters for the service provider.</param>
        public VirtualSipServiceProvider(SIPFunctionalParameters sipServiceProviderParameters)
            : base(sipServiceProviderParameters, new VirtualServiceProvider(sipServiceProviderParameters))
        {
            // These run after the base constructor, so each service gets a provider that already
            // holds its parameters and VirtualServiceProvider.
            m_virtualSoundService = new VirtualSoundService(this);
			m_virtualVideoService = new VirtualVideoService(this);
		}
        #endregion

        #region Public methods

        /// <see cref="Service" />
        public override IEnumerable<Service> GetServices()
        {
            // The calls come first, then sound before video.
            yield return AudioConnectionService;
            // Each enumeration yields the same two field instances created in the constructor, not
            // new services.
            yield return m_virtualSoundService;
			yield return m_virtualVideoService;
		}

		#endregion
    }
}
