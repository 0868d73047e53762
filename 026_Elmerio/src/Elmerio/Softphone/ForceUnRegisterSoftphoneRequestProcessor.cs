/*
 * Declares a request processor that adds only a private ForceUnRegisterSoftphoneRequest field and
 * an empty constructor to SoftphoneRequestProcessor, so all of its behaviour is inherited.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;

namespace Elmerio.Softphone
{
    [CLSCompliant(false)]
    public class ForceUnRegisterSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {

        private ForceUnRegisterSoftphoneRequest continueInitializeRequest;

        		/// <summary>
        		/// Empty, so construction rests on the base class alone.
        		/// </summary>
        		public ForceUnRegisterSoftphoneRequestProcessor()
		{
        }
    }
}
