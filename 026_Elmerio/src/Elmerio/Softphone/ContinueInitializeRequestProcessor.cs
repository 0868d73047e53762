/*
 * Declares a softphone request processor that adds only a private request field and an empty
 * constructor to SoftphoneRequestProcessor, so all of its behaviour comes from the base class.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.SoundService;

namespace Elmerio.Softphone
{
    /// <summary>
    /// Opts this public type out of the compiler's CLS-compliance checks.
    /// </summary>
    [CLSCompliant(false)]
    public class ContinueInitializeRequestProcessor : SoftphoneRequestProcessor
    {
        private ContinueInitializeSoftphoneRequest continueInitializeRequest;

        public ContinueInitializeRequestProcessor()
        {
        }
    }
}
