/*
 * Imported COM class that joins the phone-state commands of IUSBPhoneCommands with the byte
 * settings of IUSBSpeakerCommands, and raises the _IUSBPhoneEvents events. Every member is extern,
 * so each call runs in the COM object behind the runtime callable wrapper, and the class holds no
 * managed state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Class USBSpeakerCommandsClass
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8759C262-13EA-4517-A075-D21F270F73A1")]
	[ComSourceInterfaces("Siemens.EldaNia._IUSBPhoneEvents\0\0")]
	[ComImport]
	public class USBSpeakerCommandsClass : IUSBPhoneCommands, USBSpeakerCommands, _IUSBPhoneEvents_Event, IUSBSpeakerCommands
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsStateSupported([In] PHONE_STATE enPhoneState);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern PHONE_STATE_ATTR GetState([In] PHONE_STATE enPhoneState);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetState([In] PHONE_STATE enPhoneState, [In] PHONE_STATE_ATTR enPhoneStateAttr);

		/// <summary>
		/// GetValue and SetValue take SPEAKER_STATE keys from 256 to 258, while the three methods
		/// above take PHONE_STATE values from 0 to 8. Because the ranges do not overlap, a key
		/// passed to the wrong family falls outside its valid range.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern byte GetValue([In] SPEAKER_STATE enSpeakerState);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetValue([In] SPEAKER_STATE enSpeakerState, [In] byte byNewValue);

		/// <summary>
		/// Adding a handler makes the runtime advise a sink on the COM object's connection point
		/// for _IUSBPhoneEvents.
		/// </summary>
		public virtual extern event _IUSBPhoneEvents_OnPhoneHookEventHandler OnPhoneHook;
		public virtual extern event _IUSBPhoneEvents_OnPhoneDTMFEventHandler OnPhoneDTMF;
		public virtual extern event _IUSBPhoneEvents_OnPhoneFuncEventHandler OnPhoneFunc;
		public virtual extern event _IUSBPhoneEvents_OnUnknownEventEventHandler OnUnknownEvent;
		public virtual extern event _IUSBPhoneEvents_OnErrorEventHandler OnError;
		public virtual extern event _IUSBPhoneEvents_OnPhoneSpeakerEventHandler OnPhoneSpeaker;
		public virtual extern event _IUSBPhoneEvents_OnPhoneLineEventHandler OnPhoneLine;
	}
	#endregion
}
