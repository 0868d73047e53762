namespace Siemens.Platform.VirtualChannel
{
	/// <summary>
	/// The channel between a client on a virtual desktop and its counterpart on the user's
	/// machine; registered as a service.
	/// </summary>
	public interface IVirtualChannel
	{
		/// <summary>
		/// Sends one message to the other side.
		/// </summary>
		void Write(string message);
	}


	/// <summary>
	/// Hands the messages coming from the other side to its listeners.
	/// </summary>
	public interface IVirtualChannelService
	{
		void AddListener(IVirtualChannelListener listener);
	}


	/// <summary>
	/// Receives the messages of a virtual channel.
	/// </summary>
	public interface IVirtualChannelListener
	{
		void handleMessage(string msg);
	}
}
