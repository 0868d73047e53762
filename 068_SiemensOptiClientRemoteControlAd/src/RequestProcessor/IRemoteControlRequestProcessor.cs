/*
 * Declares how a remote control request is processed, either passed alone or together with a
 * response message, the channel to answer on and a log prefix, which the SetUp overloads also
 * accept.
 */
using System;
using Siemens.Net.Ipc;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
	[CLSCompliant(false)]
	public interface IRemoteControlRequestProcessor
	{

		void ProcessRequest(Request requestToProcess);

		void ProcessRequestWrapped(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix);
		
		void ProcessRequest();
		
		void SetUp(IpcMsg responseMessageToUse);
		
		void SetUp(IpcMsg responseMessageToUse, Request requestToProcess, IChannelWriter channel, String logPrefix);

	}
}
