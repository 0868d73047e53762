using System;
using Siemens.OptiClient.SoundService.Audio;

namespace Siemens.OptiClient.Hfa.Audio
{
	/// <summary>
	/// Call states of an original Tapi call
	/// </summary>
	[Flags()]
	public enum TapiOrigin
	{
		/// <summary>
		/// Outgoing standby
		/// </summary>
		Outgoing = 1,

		/// <summary>
		/// Internal ringing
		/// </summary>
		InternalIncoming = 2,
		
		/// <summary>
		/// External ringing
		/// </summary>
		ExternalIncoming = 4,

		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = 16,

		/// <summary>
		/// Unavailable
		/// </summary>
		Unavailable = 32,

		/// <summary>
		/// Tapi call is part of conference
		/// </summary>
		Conferenced = 64,

		/// <summary>
		/// Undefined call, can either be incoming or outgoing
		/// </summary>
		UndefinedIncoming = 128
	}
}
