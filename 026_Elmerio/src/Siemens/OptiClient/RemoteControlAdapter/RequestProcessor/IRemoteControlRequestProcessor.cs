/*
 * Contract for request processors: two ProcessRequest forms, two SetUp forms, and
 * ProcessRequestWrapped, which sets up and processes a request together with its response message,
 * reply channel and log prefix.
 */
using System;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Net.Ipc;
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    [System.CLSCompliant(false)]
    public interface IRemoteControlRequestProcessor
    {
        void ProcessRequest(Request requestToProcess);
        void ProcessRequestWrapped(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix);
        void ProcessRequest();  //The processors should be based on the AbstractRequestProcessor which  implements SetUp(). 
        void SetUp(IpcMsg responseMessageToUse);
        void SetUp(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix);
    }
}
