/*
 * Declares an imported COM interface for phone states. Each state is keyed by PHONE_STATE and
 * holds a PHONE_STATE_ATTR value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Interface IUSBPhoneCommands
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("47617EE3-BC06-443C-9741-11418666A5B4")]
	public interface IUSBPhoneCommands
	{
		/// <summary>
		/// Callers can test a state here before passing it to GetState or SetState.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool IsStateSupported([In] PHONE_STATE enPhoneState);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		PHONE_STATE_ATTR GetState([In] PHONE_STATE enPhoneState);

		/// <summary>
		/// The hidden sentinels bound the valid inputs: 0 to 8 for the state and 0 or 1 for the
		/// attribute.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetState([In] PHONE_STATE enPhoneState, [In] PHONE_STATE_ATTR enPhoneStateAttr);
	}
	#endregion
}
