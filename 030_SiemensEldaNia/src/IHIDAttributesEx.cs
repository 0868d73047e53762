/*
 * Declares an imported COM dual interface that exposes a HID device's identity as three 16-bit
 * numbers and three strings, on top of IHIDAttributes. Each getter and its setter share one
 * DispId, so late-bound IDispatch callers and early-bound vtable callers reach the same property.
 * The setters are marked hidden in the type library, so tools built from it list the properties as
 * read-only, though managed code can still call them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Interface IHIDAttributesEx
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("7FC28A94-3AB4-4223-A2DE-E5A0CB2B3268")]
	public interface IHIDAttributesEx : IHIDAttributes
	{
		/// <summary>
		/// short is signed, so a value with the top bit set reads back negative: 0x9000 arrives as
		/// -28672, and casting to ushort gives 36864 again.
		/// </summary>
		[DispId(1)]
		short VendorID
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			set;
		}

		[DispId(2)]
		short ProductID
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			set;
		}

		[DispId(3)]
		short VersionNumber
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			set;
		}

		/// <summary>
		/// The string properties are marshalled as BSTR, and the runtime converts each way between
		/// BSTR and managed string.
		/// </summary>
		[DispId(4)]
		string ManufacturerString
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(5)]
		string ProductString
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(6)]
		string SerialNumberString
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
	#endregion
}
