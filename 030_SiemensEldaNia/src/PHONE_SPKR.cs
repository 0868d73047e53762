/*
 * Speaker values start at 1024 and come in on/off pairs: overall, RX and TX. Each even value is an
 * ON, and the odd value after it is the matching OFF.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_SPKR
	public enum PHONE_SPKR
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_SPKR_INVALID_LEFT = 1023,
		PH_SPKR_ON = 1024,
		PH_SPKR_OFF = 1025,
		PH_SPKR_RX_ON = 1026,
		PH_SPKR_RX_OFF = 1027,
		PH_SPKR_TX_ON = 1028,
		PH_SPKR_TX_OFF = 1029,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PH_SPKR_INVALID_RIGHT = 1030
	}
	#endregion
}
