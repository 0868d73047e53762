/*
 * Declares the seven events a USB phone COM object raises: hook, DTMF, function, speaker and line
 * changes, errors and unknown events. The ComEventInterface attribute names the source interface
 * and the provider class through which the runtime serves subscriptions to them.
 */
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// The events of <see cref="_IUSBPhoneEvents"/>; the runtime serves them through
	/// <see cref="_IUSBPhoneEvents_EventProvider"/>.
	/// </summary>
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComEventInterface(typeof(_IUSBPhoneEvents), typeof(_IUSBPhoneEvents_EventProvider))]
	public interface _IUSBPhoneEvents_Event
	{
		event _IUSBPhoneEvents_OnPhoneHookEventHandler OnPhoneHook;
		event _IUSBPhoneEvents_OnPhoneDTMFEventHandler OnPhoneDTMF;
		event _IUSBPhoneEvents_OnPhoneFuncEventHandler OnPhoneFunc;
		event _IUSBPhoneEvents_OnUnknownEventEventHandler OnUnknownEvent;
		event _IUSBPhoneEvents_OnErrorEventHandler OnError;
		event _IUSBPhoneEvents_OnPhoneSpeakerEventHandler OnPhoneSpeaker;
		event _IUSBPhoneEvents_OnPhoneLineEventHandler OnPhoneLine;
	}
}
