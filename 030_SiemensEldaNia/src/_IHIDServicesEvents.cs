/*
 * Declares a pure-dispatch COM event interface with two notifications, plug-in and plug-out, each
 * carrying a device ID string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Interface _IHIDServicesEvents
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("84985C3D-1BFB-4B7F-AEB5-49DBAFC6974D")]
	public interface _IHIDServicesEvents
	{
		/// <summary>
		/// PreserveSig stops the runtime from turning a failure result from these calls into a
		/// managed exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(1)]
		void OnPlugInDevice([In][MarshalAs(UnmanagedType.BStr)] string bstrDeviceID);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		void OnPlugOutDevice([In][MarshalAs(UnmanagedType.BStr)] string bstrDeviceID);
	}
	#endregion
}
