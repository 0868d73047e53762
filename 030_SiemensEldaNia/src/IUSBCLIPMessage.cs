/*
 * Declares an imported COM interface with two calls: one that takes no arguments, and Send, which
 * passes a CLIPMessageAttr object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Interface IUSBCLIPMessage
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("01DE7554-0202-4FCE-8E44-0B8929C0A6A7")]
	public interface IUSBCLIPMessage
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetLineReversal();

		/// <summary>
		/// The argument crosses to COM as an interface pointer.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Send([In][MarshalAs(UnmanagedType.Interface)] CLIPMessageAttr pCLIPMessageAttr);
	}
	#endregion
}
