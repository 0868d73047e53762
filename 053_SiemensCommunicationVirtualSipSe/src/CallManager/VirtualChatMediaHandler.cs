/*
 * Chat media handler that extends MediaHandler and adds only a MessageReceived event carrying
 * MessageReceivedEventArgs.
 */
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    internal class VirtualChatMediaHandler : MediaHandler, IChatMediaHandler
    {
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
