/*
 * Declares a set-like registry of IPC channel writers: add one, remove one or all, test membership
 * and count.
 */
using Siemens.Net.Ipc;

namespace Siemens.OptiClient.RemoteControlAdapter
{
    public interface IODCEventToRemoteControlEventBridge
    {
        void addChannelToInform(IChannelWriter channelToUse);
        bool removeChannelToInform(IChannelWriter channelToRemove);
        void removeAllChannels();
        bool hasChannelToInform(IChannelWriter channelToUse);
        int getChannelsCount();
    }
}
