/*
 * Declares a creatable COM class with no managed code: the runtime forwards each call to the COM
 * object registered under its Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[Guid("EDD29037-5E73-4BBB-A97C-678609F1A014"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class CLIPMessageAttrClass : ICLIPMessageAttr, CLIPMessageAttr
	{
		/// <summary>
		/// The returned object is marshalled from a VARIANT, so callers must cast it to the type
		/// they expect.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetParameter([In] MESSAGE_PARAMETER enMessageParameter);

		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PutParameter([In] MESSAGE_PARAMETER enMessageParameter, [MarshalAs(UnmanagedType.Struct), In] object varParameterValue);
	}
}
