/*
 * Declares the processor for initialize requests as a SoftphoneRequestProcessor subclass that adds
 * only a private InitializeSoftphoneRequest field and an empty constructor, so all of its
 * behaviour is inherited.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.RemoteControl.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Communication;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.SoundService;
using Siemens.Diagnostics;

namespace Elmerio.Softphone
{
    [CLSCompliant(false)]
    public class InitializeSoftphoneRequestProcessor : SoftphoneRequestProcessor
    {
        private InitializeSoftphoneRequest continueInitializeRequest;
        /// <summary>
        /// Empty, so construction rests on the base class alone.
        /// </summary>
        public InitializeSoftphoneRequestProcessor()
        {
        }
    }
}
