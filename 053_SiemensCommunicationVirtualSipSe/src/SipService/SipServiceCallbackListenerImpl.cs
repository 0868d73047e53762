/*
 * Supplies a default ISipServiceCallbackListener whose state-change and fault callbacks are empty
 * virtual methods. A subclass can override just the notifications it needs, and the others are
 * silently ignored.
 */
using System;
using Exception = System.Exception;
using CommonCallbackListener = Siemens.UCSolutions.Sdk.Osc.Common.CommonCallbackListener;

using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    using Siemens.Diagnostics.Logging;

    /**
     * Default SipServiceCallbackListener implementation class. <p>
     * It ignores all call back functions.
     */
    internal class SipServiceCallbackListenerImpl : ISipServiceCallbackListener
    {
        public virtual void OnStateChanged(SipServiceProviderStateChangedEvent result)
        {
        }

        public virtual void onFault(Exception exception, Object context)
        {
        }
    }
}
