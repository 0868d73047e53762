/*
 * Declares a processor type deriving from SoftphoneRequestProcessor whose own code is just a
 * private field typed SetMobilityEnabledSoftphoneRequest and an empty constructor, so any request
 * handling is inherited.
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
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.Communication;

namespace Elmerio.Softphone
{
    /// <summary>
    /// Opts this public type out of the compiler's CLS-compliance checks.
    /// </summary>
    [CLSCompliant(false)]
    public class GetMobilityEnabledSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {

        private SetMobilityEnabledSoftphoneRequest continueInitializeRequest;

        public GetMobilityEnabledSoftphoneRequestProcessor()
		{
        }
    }
}
