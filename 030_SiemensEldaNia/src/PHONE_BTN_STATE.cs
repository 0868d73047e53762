/*
 * Two-valued button state, with ON as 0 and OFF as 1, between the hidden sentinels -1 and 2.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_BTN_STATE
	public enum PHONE_BTN_STATE
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHBS_INVALID_LEFT = -1,
		PHBS_ON,
		PHBS_OFF,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHBS_INVALID_RIGHT
	}
	#endregion
}
