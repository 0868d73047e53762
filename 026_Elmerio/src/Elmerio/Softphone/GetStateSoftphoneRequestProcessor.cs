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
    /// This class processes the request - GetStateSoftphoneRequest. This request is used to get the state of the Softphone.
    /// </summary>
    [CLSCompliant(false)]
    public class GetStateSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {

        /// <summary>
        /// Typed to GetStateSoftphoneRequest despite the field name. Nothing in this class reads or
        /// writes it.
        /// </summary>
        private GetStateSoftphoneRequest continueInitializeRequest;
        public GetStateSoftphoneRequestProcessor()
        {
        }

    }
}
