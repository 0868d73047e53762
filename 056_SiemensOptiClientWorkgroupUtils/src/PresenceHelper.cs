/*
 * Holds only string constants: communication address type codes, their display descriptions,
 * availability status values and the names of external contact sources. The type codes "tel",
 * "sip" and "mailto" are the same values ExternalContactDialog compares against CommAddr.Format,
 * though it uses its own literals.
 */
namespace Siemens.OptiClient.WorkgroupUtils
{
	using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Common;

	/// <summary>
	/// Presences helper class
	/// </summary>
	public class PresenceHelper
	{
        #region Members

        /// <summary>
        /// Lower-case codes; the DESC constants below are the matching display texts.
        /// </summary>
        public const string COMM_ADDR_TYPE_UNKNOWN = "unknown";
        public const string COMM_ADDR_TYPE_TEL = "tel";
        public const string COMM_ADDR_TYPE_MAILTO = "mailto";
        public const string COMM_ADDR_TYPE_PRESENCE = "presence";
        public const string COMM_ADDR_TYPE_IM = "im";
        public const string COMM_ADDR_TYPE_SIP = "sip";

        public const string COMM_ADDR_DESC_UNKNOWN = "Unknown";
        public const string COMM_ADDR_DESC_TEL = "Telephone";
        public const string COMM_ADDR_DESC_MAILTO = "Mailto";
        public const string COMM_ADDR_DESC_PRESENCE = "Presence";
        public const string COMM_ADDR_DESC_IM = "IM";
        public const string COMM_ADDR_DESC_SIP = "SIP";

        public const string COMM_ADDR_STATUS_UNKNOWN = "unknown";
        public const string COMM_ADDR_STATUS_AVAILABLE = "available";
        public const string COMM_ADDR_STATUS_UNAVAILABLE = "unavailable";
        
        # region External Source

        /// <summary>
        /// Labels for where an external contact came from.
        /// </summary>
        public const string EXTER_SRC_OPENSCAPE = "Openscape";
        public const string EXTER_SRC_OUTLOOK = "Outlook";
        public const string EXTER_SRC_MOC = "MS Communicator";

        #endregion

        # endregion
    }
}
