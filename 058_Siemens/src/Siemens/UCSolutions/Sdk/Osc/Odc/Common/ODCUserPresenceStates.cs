using Siemens.UCSolutions.Sdk.Osc.Odc.Common;

namespace Siemens.UCSolutions.Sdk.Osc.Odc.Common
{
	/// <summary>
	/// Definition of Odc user states.
	/// </summary>
	public class ODCUserPresenceStates
	{
		/// <summary>
		/// OpenScape Presence user state 'No interruptions'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_NO_INTERRUPTIONS = 0x01;

		/// <summary>
		/// OpenScape Presence user state 'be right back'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_BE_RIGHT_BACK = 0x02;

		/// <summary>
		/// OpenScape Presence user state 'unavailable'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_UNAVAILABLE = 0x03;

		/// <summary>
		/// OpenScape Presence user state 'busy'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_BUSY = 0x04;		

		/// <summary>
		/// OpenScape Presence user state 'in meeting'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_IN_MEETING = 0x05;

		/// <summary>
		/// OpenScape Presence user state 'available'
		/// </summary>
		public const int OPENSCAPE_USER_STATUS_AVAILABLE = 0x0a;

        /// <summary>
        /// ST user state in meeting
        /// </summary>
        public const int ST_USER_STATUS_IN_MEETING = 0x0008;

		/// <summary>
		/// ST user state DND.
		/// </summary>
		public const int ST_USER_STATUS_DND = 0x0080;

		/// <summary>
		/// ST user state offline.
		/// </summary>
		public const int ST_USER_STATUS_OFFLINE = 0x0000;

		/// <summary>
		/// ST user state active.
		/// </summary>
		public const int ST_USER_STATUS_ACTIVE = 0x0020;

		/// <summary>
		/// ST user state not using.
		/// </summary>
		public const int ST_USER_STATUS_NOT_USING = 0x0040;

		/// <summary>
		/// ST user state away.
		/// </summary>
		public const int ST_USER_STATUS_AWAY = 0x0060;

		/// <summary>
		/// ST user state mobile.
		/// </summary>
		public const int ST_USER_STATUS_MOBILE = 0x0200;

		/// <summary>
		/// ST user state active_mobile.
		/// </summary>
		public const int ST_USER_STATUS_ACTIVE_MOBILE = 0x0220;

		/// <summary>
		/// ST user state unknown.
		/// </summary>
		public const int ST_USER_STATUS_UNKNOWN = unchecked((short)0x8000);

		/// <summary>
		/// ST user state dontcare.
		/// </summary>
		public const int ST_USER_STATUS_DONTCARE = 0x4000;

		/// <summary>
		///  Presence Message device user state: online.
		/// </summary>
		public const int OCS_USER_STATUS_ONLINE = 0x0DAC;

		/// <summary>
		/// Presence Message device user state:idle online.
		/// </summary>
		public const int OCS_USER_STATUS_IDLE_ONLINE = 0x1388;

		/// <summary>
		/// Presence Message device user state: busy.
		/// </summary>
		public const int OCS_USER_STATUS_BUSY = 0x1964;

		/// <summary>
		/// Presence Message device user state: idle busy.
		/// </summary>
		public const int OCS_USER_STATUS_IDLE_BUSY = 0x1F40;

		/// <summary>
		/// Presence Message device user state: do not disturb.
		/// </summary>
		public const int OCS_USER_STATUS_DND = 0x251C;

		/// <summary>
		///  Presence Message device user state be right back.
		/// </summary>
		public const int OCS_USER_STATUS_BE_RIGHT_BACK = 0x30D4;

		/// <summary>
		///  Presence Message device user state: away.
		/// </summary>
		public const int OCS_USER_STATUS_AWAY = 0x3C8C;

		/// <summary>
		/// Presence Message device user state: offline.
		/// </summary>
		public const int OCS_USER_STATUS_OFFLINE = 0x4844;

		/// <summary>
		/// Presence Message device user state: unknown.
		/// </summary>
		public const int OCS_USER_STATUS_UNKNOWN = -1;
	}
}
