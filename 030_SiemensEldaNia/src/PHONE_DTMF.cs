/*
 * Numbers the DTMF keys from 512, so subtracting 512 gives the digit for 0 to 9: 517 - 512 = 5.
 * Asterisk is 526 and sharp is 527, and the sentinels 511 and 528 bound the range.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_DTMF
	public enum PHONE_DTMF
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_INVALID_LEFT = 511,
		PH_DTMF_0 = 512,
		PH_DTMF_1 = 513,
		PH_DTMF_2 = 514,
		PH_DTMF_3 = 515,
		PH_DTMF_4 = 516,
		PH_DTMF_5 = 517,
		PH_DTMF_6 = 518,
		PH_DTMF_7 = 519,
		PH_DTMF_8 = 520,
		PH_DTMF_9 = 521,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_A = 522,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_B = 523,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_C = 524,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_D = 525,
		PH_DTMF_ASTERISK = 526,
		PH_DTMF_SHARP = 527,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_DTMF_INVALID_RIGHT = 528
	}
	#endregion
}
