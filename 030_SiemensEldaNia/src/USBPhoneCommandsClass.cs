/*
 * Imported COM class that provides only the three phone-state commands of IUSBPhoneCommands and
 * raises the _IUSBPhoneEvents events. Every member is extern and runs in the COM object behind the
 * runtime callable wrapper, so the class keeps no managed state. Among the three classes here,
 * this one has the fewest commands.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Class USBPhoneCommandsClass
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("55173C3B-F27C-4648-9AA4-BA2347AD370F")]
	[ComSourceInterfaces("Siemens.EldaNia._IUSBPhoneEvents\0\0")]
	[ComImport]
	public class USBPhoneCommandsClass : IUSBPhoneCommands, USBPhoneCommands, _IUSBPhoneEvents_Event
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
		/// Adding a handler connects a runtime-created sink to the COM object's connection point
		/// for _IUSBPhoneEvents, so the events arrive only while a handler is attached.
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
