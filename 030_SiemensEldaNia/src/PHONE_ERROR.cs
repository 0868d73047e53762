/*
 * Two error levels, with recoverable as 0 and fatal as 1, between the hidden sentinels -1 and 2.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	#region Enum PHONE_ERROR
	public enum PHONE_ERROR
	{
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHER_INVALID_LEFT = -1,
		PHER_RECOVERABLE,
		PHER_FATAL,
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		PHER_INVALID_RIGHT
	}
	#endregion
}
