/*
 * Declares a request processor that adds only a private RegisterSoftphoneRequest field and an
 * empty constructor to SoftphoneRequestProcessor, so all of its behaviour is inherited.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics;
using Siemens.OptiClient.OpenScape;


namespace Elmerio.Softphone
{
    /// <summary>
    /// Opts this public type out of the compiler's CLS-compliance checks.
    /// </summary>
    [CLSCompliant(false)]
    public class RegisterSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {

        private RegisterSoftphoneRequest continueInitializeRequest;
        		public RegisterSoftphoneRequestProcessor()
		{
        }
    }
}
