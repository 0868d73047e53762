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
    /// This class processes the request - GetStateTextSoftphoneRequest. This request is used to get the state text message; that is human intelligible string.
    /// </summary>
    [CLSCompliant(false)]
    public class GetStateTextSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {
        /// <summary>
        /// Typed to GetStateTextSoftphoneRequest despite the field name. Nothing in this class
        /// reads or writes it.
        /// </summary>
        private GetStateTextSoftphoneRequest continueInitializeRequest;

        public GetStateTextSoftphoneRequestProcessor()
        {
        }
    }
}
