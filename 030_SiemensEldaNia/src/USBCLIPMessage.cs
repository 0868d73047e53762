using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// Coclass interface of <see cref="USBCLIPMessageClass"/>, with its default interface and events.
	/// </summary>
	[ComImport]
	[Guid("47617EE3-BC06-443C-9741-11418666A5B4")]
	[CoClass(typeof(USBCLIPMessageClass))]
	public interface USBCLIPMessage : IUSBPhoneCommands, _IUSBPhoneEvents_Event
	{
	}
}
