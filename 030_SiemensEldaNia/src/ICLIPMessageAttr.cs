/*
 * Defines the dual COM interface for reading and writing message parameters keyed by
 * MESSAGE_PARAMETER; callers may bind through its vtable or by DispIds 1 and 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), Guid("C4E33D47-8B6D-4719-89DE-4E3B91A9DBB6")]
	public interface ICLIPMessageAttr
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetParameter([In] MESSAGE_PARAMETER enMessageParameter);

		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void PutParameter([In] MESSAGE_PARAMETER enMessageParameter, [In, MarshalAs(UnmanagedType.Struct)] object varParameterValue);
	}
}
