using System;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Request
{
    /// <summary>
    /// Told of the reply to a request, or of its fault (an error reply or no reply in time).
    /// </summary>
    public interface CallbackListener
    {
        void onReply(Reply reply, Object context);

        void onFault(System.Exception exception, Object context);
    }
}
