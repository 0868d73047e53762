using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Diagnostics;

namespace Elmerio.Softphone
{
    /// <summary>
    /// This class processes the request - UnInitializeSoftphoneRequest. This request is called to detach from the Softphone.
    /// </summary>
    [CLSCompliant(false)]
    public class UnInitializeSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {
        /// <summary>
        /// Typed to UnInitializeSoftphoneRequest despite the field name. Nothing in this class
        /// reads or writes it.
        /// </summary>
        private UnInitializeSoftphoneRequest continueInitializeRequest;

        public UnInitializeSoftphoneRequestProcessor()
        {
        }
    }
}
