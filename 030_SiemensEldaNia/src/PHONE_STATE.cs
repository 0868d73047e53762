/*
 * Numbers from 0 to 8 the states accepted by IsStateSupported, GetState and SetState. The hidden
 * sentinels -1 and 9 mark values outside that range.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_STATE
	public enum PHONE_STATE
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHS_INVALID_LEFT = -1,
		PHS_HOOK = 0,
		PHS_LED_GLOBAL = 1,
		PHS_LED_FLASH_FAST = 2,
		PHS_LED_ON_HOOK_FLASH = 3,
		PHS_LED_OFF_HOOK_FLASH = 4,
		PHS_MUTE_ON_HOOK = 5,
		PHS_MUTE_OFF_HOOK = 6,
		PHS_VOLUME_ENABLE = 7,
		PHS_RINGER = 8,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHS_INVALID_RIGHT = 9
	}
	#endregion
}
