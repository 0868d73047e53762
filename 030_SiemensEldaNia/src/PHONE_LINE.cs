/*
 * Line hook values are 1280 (5 × 256) for ON and 1281 for OFF, bounded by the hidden sentinels
 * 1279 and 1282.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_LINE
	public enum PHONE_LINE
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_LINE_INVALID_LEFT = 1279,
		PH_LINE_HOOK_ON = 1280,
		PH_LINE_HOOK_OFF = 1281,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_LINE_INVALID_RIGHT = 1282
	}
	#endregion
}
