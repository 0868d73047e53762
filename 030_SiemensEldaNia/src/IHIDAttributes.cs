/*
 * Defines a dual COM interface that exposes three 16-bit values (vendor, product and version) as
 * read-write properties implemented by the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[Guid("EA605E21-947B-4175-AA94-4883AF63D728"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IHIDAttributes
	{
		/// <summary>
		/// Values are signed short, so identifiers above 32767 come back negative; for example
		/// 0x8000 reads as -32768.
		/// </summary>
		[DispId(1)]
		short VendorID
		{
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1), TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(2)]
		short ProductID
		{
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2), TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(3)]
		short VersionNumber
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3), TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
