/*
 * Base class for the line processors: it derives from AbstractRequestProcessor and keeps one
 * private LineManager field, written with its full namespace, that subclasses cannot reach
 * directly.
 */
using System;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using AcceptCallRequest = Siemens.OptiClient.RemoteControlObjects.AcceptCallRequest;
using ClearCallsRequest = Siemens.OptiClient.RemoteControlObjects.ClearCallsRequest;
using Reply = Siemens.OptiClient.RemoteControlObjects.Reply;

namespace Elmerio.Softphone
{
    [System.CLSCompliant(false)]
    public class LineManagerRequestProcessor : AbstractRequestProcessor
    {
        private Siemens.Communication.LineManager lineManager;
    }
}
