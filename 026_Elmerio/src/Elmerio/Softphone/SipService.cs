using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone
{
	/// <summary>
	/// Character based class for remote control
	/// </summary>
	public class SipService
	{

	}
}
