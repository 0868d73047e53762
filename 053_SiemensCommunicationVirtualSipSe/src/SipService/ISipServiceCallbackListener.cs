using Siemens.OptiClient.RemoteControlObjects;
using CommonCallbackListener = Siemens.UCSolutions.Sdk.Osc.Common.CommonCallbackListener;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    /// <summary>
    /// Told of the outcome of a SIP service request.
    /// </summary>
    internal interface ISipServiceCallbackListener : CommonCallbackListener
    {
        void OnStateChanged(SipServiceProviderStateChangedEvent result);
    }
}
