/*
 * Declares the processor for supported-protocol requests as a SoftphoneRequestProcessor subclass
 * that adds only a private GetSupportedProtocolsSoftphoneRequest field and an empty constructor,
 * so any handling it performs comes from the base class.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.Communication;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.OptiClient.Common;
using Siemens.Communication.SipServiceProvider;

namespace Elmerio.Softphone
{
    /// <summary>
    /// This class processes the request - GetSupportedProtocolsSoftphoneRequest. This request is used to get a list of Supported Protocols.
    /// </summary>
    [CLSCompliant(false)]
    public class GetSupportedProtocolsSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {
        private GetSupportedProtocolsSoftphoneRequest continueInitializeRequest;
        /// <summary>
        /// Adds no setup of its own: the field keeps its default value, and construction runs only
        /// the implicit base constructor.
        /// </summary>
        public GetSupportedProtocolsSoftphoneRequestProcessor()
        {
        }
    }
}
