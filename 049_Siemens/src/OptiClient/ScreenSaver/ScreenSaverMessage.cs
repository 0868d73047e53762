/*
 * Collects the window-message ids and text tokens exchanged between the application and the screen
 * saver. The class holds only constants.
 */
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.ScreenSaver
{
    #region public class ScreenSaverMessage
	/// <summary>
	/// Summrizes all Messages between Application and Screen-Saver.
	/// </summary>
	public class ScreenSaverMessage
	{
		/// <summary>
		/// The ids start just above WM_USER (1024), the first value Windows leaves for
		/// application-defined messages, so MSG_CONN equals WM_USER + 1 and MSG_SWITCHCONN equals
		/// WM_USER + 10.
		/// </summary>
		public const int MSG_CONN			= 1025;
		public const int MSG_CONNOK			= 1026;
		public const int MSG_DISCONN		= 1027;
		public const int MSG_DISCONNOK		= 1028;
		public const int MSG_INCOMING		= 1029;
		public const int MSG_EMERGENCY		= 1030;
        public const int MSG_ANSWER         = 1031;
        public const int MSG_DESKTOPVERIFY  = 1032;
        public const int MSG_SWITCHDISCONN  = 1033;
        public const int MSG_SWITCHCONN     = 1034;

		/// <summary>
		/// Text tokens exchanged in messages; SEP is the colon separator.
		/// </summary>
		public const string CONNACK			= "CONNACK";
		public const string CONNOK			= "CONNOK";
		public const string CONNFIN			= "CONNFIN";
		public const string OCSS			= "OCSS";
		public const string OCPI			= "OCPI";
		public const string SEP				= ":";

		public const string INCOMING		= "INCOMING";
		public const string OUTGOING		= "OUTGOING";
		public const string EMERGENCY		= "EMERGENCY";
        public const string CALLBYPASSNUMBER= "CALLBYPASSNUMBER";
		public const string EMERGENCYNUMBER	= "EMERGENCYNUMBER";
		public const string BYPASSNUMBER	= "BYPASSNUMBER";
        public const string ANSWER          = "ANSWER";

		public const string CLEAR			= "CLEAR";
		public const string PROVIDERPRESENT	= "PROVIDERPRESENT";
		public const string PROVIDERNOTPRESENT= "PROVIDERNOTPRESENT";
		public const string CALLNOTCONN		= "CALLNOTCONN";
		public const string CALLCONN		= "CALLCONN";
		public const string LNGID			= "LNGID";
		public const string COLORSCHEME		= "COLORSCHEME";
        public const string HEARTBEAT       = "HEARTBEAT";

		/// <summary>
		/// Empty constructor; every member is a constant and needs no instance.
		/// </summary>
		public ScreenSaverMessage()
		{
		}
	}
    #endregion
}
