using Siemens.Net.Ipc;

namespace Siemens.OptiClient.RemoteControlAdapter
{
	/// <summary>
	/// Remote control adapter implements event bridge interface, because the bridge control must work as service
	/// and remote control only adapter.
	/// </summary>
	/// <remarks>For compatibility reasons, we need to keep a list with channels to inform when event was raised or just one channel. 
	/// We define methods without return type to throw runtime exceptions if interface is not implemented correctly.
	/// The bridge object is closely linked with event source part of the implementation, whereas the adapter 
	/// is part of the event sink.
	/// </remarks>
	public interface IODCEventToRemoteControlEventBridge
	{
		/// <summary>
		/// add a single channel to this set of all known remote controllers to inform
		/// </summary>
		/// <param name="channelToUse"></param>
		void addChannelToInform(IChannelWriter channelToUse);
		/// <summary>
		/// remove a single channel from this set of all known remote controllers to inform
		/// </summary>
		/// <param name="channelToRemove"></param>
		/// <returns>true, if successful</returns>
		bool removeChannelToInform(IChannelWriter channelToRemove);
		/// <summary>
		/// removes all registered channels
		/// </summary>
		void removeAllChannels();
		/// <summary>
		/// check whether the bridge in question has the channel already registered or not
		/// </summary>
		/// <param name="channelToUse"></param>
		/// <returns>true if it is registered, otherwise no</returns>
		bool hasChannelToInform(IChannelWriter channelToUse);

		/// <summary>
		/// returns the number of currently registered channels 
		/// </summary>
		/// <returns></returns>
		int getChannelsCount();
	}

}
