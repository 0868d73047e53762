/*
 * Numbers the message parameters 0 to 7. The hidden sentinels -1 and 8 sit just outside the valid
 * range, so tools built from the type library do not offer them.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum MESSAGE_PARAMETER
	public enum MESSAGE_PARAMETER
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		MP_INVALID_LEFT = -1,
		MP_CALL_TYPE = 0,
		MP_DATE_TIME = 1,
		MP_CALLER_NUMBER = 2,
		MP_NUMBER_ABSENCE_REASON = 3,
		MP_CALLED_NUMBER = 4,
		MP_CALLER_NAME = 5,
		MP_NAME_ABSENCE_REASON = 6,
		MP_NMS_STATUS = 7,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		MP_INVALID_RIGHT = 8
	}
	#endregion
}
