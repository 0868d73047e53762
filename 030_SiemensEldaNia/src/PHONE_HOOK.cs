/*
 * Hook values are 256 for ON and 257 for OFF. This is a separate block from PHONE_LINE's 1280 and
 * 1281, so the two enums never share a number.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_HOOK
	public enum PHONE_HOOK
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_HOOK_INVALID_LEFT = 255,
		PH_HOOK_ON = 256,
		PH_HOOK_OFF = 257,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_HOOK_INVALID_RIGHT = 258
	}
	#endregion
}
