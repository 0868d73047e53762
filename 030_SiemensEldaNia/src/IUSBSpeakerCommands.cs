/*
 * Declares an imported COM interface that reads and writes one byte-sized setting for each
 * SPEAKER_STATE key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Interface IUSBSpeakerCommands
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("3656FC45-130F-40B6-B8AE-0E97666BF8FC")]
	public interface IUSBSpeakerCommands
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		byte GetValue([In] SPEAKER_STATE enSpeakerState);

		/// <summary>
		/// Because the new value is a byte, it must lie between 0 and 255. Valid keys run from 256
		/// to 258.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetValue([In] SPEAKER_STATE enSpeakerState, [In] byte byNewValue);
	}
	#endregion
}
