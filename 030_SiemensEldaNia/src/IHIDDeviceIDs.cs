/*
 * Declares an imported COM collection of device ID strings. Callers can read it by index, ask for
 * Count, or enumerate it with foreach.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.EldaNia
{
	#region Interface IHIDDeviceIDs
	[ComImport]
	[Guid("55417367-7009-4B0A-8575-09180ED89F53")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IHIDDeviceIDs : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard new-enum member. The custom marshaler wraps the returned COM
		/// enumerator in a managed IEnumerator so foreach works.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes the indexer the default member for late-bound callers.
		/// </summary>
		[DispId(0)]
		string this[[In] int nIndex]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1)]
		int Count
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
	#endregion
}
