/*
 * Holds a received IpcMsg together with the channel writer and client id it was created with. The
 * three values are set only in the constructor and exposed through read-only getters, so a
 * relation never changes after it is built.
 */
using Siemens.Net.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.OptiClient.RemoteControlAdapter
{
    sealed class RequestToChannelRelation
    {
        private IpcMsg msg = null;
        private IChannelWriter channel = null;
        private String clientId = null;

        internal RequestToChannelRelation(IpcMsg msg, IChannelWriter channel, String clientId) 
        {
            this.msg = msg;
            this.channel = channel;
            this.clientId = clientId;
        }

        internal IpcMsg getIpcMessage() 
        {
            return this.msg;
        }

        internal IChannelWriter getChannel()
        {
            return this.channel;
        }

        internal String getClientId()
        {
            return this.clientId;
        }
    }
}
