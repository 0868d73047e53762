/*
 * Function keys fill the block that starts at 768 (3 × 256), from F1 at 768 to MUTE at 778. The
 * block does not overlap the hook, DTMF, speaker or line values, and 767 and 779 are hidden
 * bounds.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_FUNC
	public enum PHONE_FUNC
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_FUNC_INVALID_LEFT = 767,
		PH_FUNC_F1 = 768,
		PH_FUNC_F2 = 769,
		PH_FUNC_F3 = 770,
		PH_FUNC_F4 = 771,
		PH_FUNC_UP = 772,
		PH_FUNC_DOWN = 773,
		PH_FUNC_DIAL = 774,
		PH_FUNC_REDIAL = 775,
		PH_FUNC_DIRECTORY = 776,
		PH_FUNC_DISCONNECT = 777,
		PH_FUNC_MUTE = 778,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_FUNC_INVALID_RIGHT = 779
	}
	#endregion
}
