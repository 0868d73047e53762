/*
 * Base processor that derives from AbstractRequestProcessor and keeps a private SIP
 * ServiceProvider field that subclasses cannot reach.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone
{
    [System.CLSCompliant(false)]
    public class SoftphoneRequestProcessor : AbstractRequestProcessor
    {
        private Siemens.Communication.SipServiceProvider.ServiceProvider serviceProvider;
    }
}
