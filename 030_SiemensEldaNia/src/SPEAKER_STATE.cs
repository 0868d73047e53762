/*
 * Keys for the byte settings that GetValue and SetValue read and write. The keys are numbered 256
 * to 258, between the hidden sentinels 255 and 259.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum SPEAKER_STATE
	public enum SPEAKER_STATE
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		SPST_INVALID_LEFT = 255,
		SPST_QUIET_DELAY = 256,
		SPST_TX_THRESHOLD = 257,
		SPST_RX_THRESHOLD = 258,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		SPST_INVALID_RIGHT = 259
	}
	#endregion
}
