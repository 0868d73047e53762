using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common;

namespace Elmerio.Softphone
{
    /// <summary>
    /// This class processes the request - GetErrorSoftphoneRequest. This request is used to get the error message; if the service is in Error state.
    /// </summary>
    [CLSCompliant(false)]
    public class GetErrorSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {

        /// <summary>
        /// Typed to GetErrorSoftphoneRequest despite the field name. Nothing in this class reads or
        /// writes it.
        /// </summary>
        private GetErrorSoftphoneRequest continueInitializeRequest;

        public GetErrorSoftphoneRequestProcessor()
        {
        }

    }
}
