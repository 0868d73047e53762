using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// Coclass interface of <see cref="USBPhoneCommandsClass"/>, with its default interface and events.
	/// </summary>
	[ComImport]
	[Guid("47617EE3-BC06-443C-9741-11418666A5B4")]
	[CoClass(typeof(USBPhoneCommandsClass))]
	public interface USBPhoneCommands : IUSBPhoneCommands, _IUSBPhoneEvents_Event
	{
	}
}
