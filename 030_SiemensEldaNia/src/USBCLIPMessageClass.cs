/*
 * Imported COM class that joins the phone-state commands of IUSBPhoneCommands with the two message
 * calls of IUSBCLIPMessage, and raises the _IUSBPhoneEvents events. Every member is extern, so
 * each call goes through the runtime callable wrapper to the COM object created under this class
 * GUID, and no managed logic runs. The class has no fields, so any state changed through SetState
 * or Send is held by the COM object, not by managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Class USBCLIPMessageClass
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("Siemens.EldaNia._IUSBPhoneEvents\0\0")]
	[Guid("B00A3E34-CCCF-4096-8093-32DB403487B8")]
	[ComImport]
	public class USBCLIPMessageClass : IUSBPhoneCommands, USBCLIPMessage, _IUSBPhoneEvents_Event, IUSBCLIPMessage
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
		/// These two calls implement IUSBCLIPMessage and sit beside the three phone-state methods
		/// above on the same object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetLineReversal();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Send([In][MarshalAs(UnmanagedType.Interface)] CLIPMessageAttr pCLIPMessageAttr);

		/// <summary>
		/// Adding a handler makes the runtime advise an event sink on the COM object's connection
		/// point for _IUSBPhoneEvents.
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
