/*
 * The value held by a phone state in GetState and SetState: ON as 0 and OFF as 1, between hidden
 * sentinels.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_STATE_ATTR
	public enum PHONE_STATE_ATTR
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHSA_INVALID_LEFT = -1,
		PHSA_ON,
		PHSA_OFF,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHSA_INVALID_RIGHT
	}
	#endregion
}
