using System.Collections;
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.PresenceService
{
    /// <summary>
    /// Class for configuring a map between the internal status and the server status.
    /// </summary>
    public class PresenceStatusMap
    {
        #region Fields

        private string m_sInternalId = "";
        private string m_sServerId = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Both ids stay empty until they are set through the properties.
        /// </summary>
        public PresenceStatusMap()
		{
		}

        /// <summary>
        /// Pairs one internal status id with the server status id chosen for it.
        /// </summary>
        public PresenceStatusMap(string sInternalId, string sServerId)
        {
            this.m_sInternalId = sInternalId;
            this.m_sServerId = sServerId;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// internal Id of given PresenceStatus of PresenceStatusManager Internal list
        /// </summary>
        [Serialize(StorageRelevancy.Preference)]
        public string InternalId
        {
            get { return this.m_sInternalId; }
            set { this.m_sInternalId = value; }
        }

        /// <summary>
        /// Server Id of given PresenceStatus of PresenceStatusManager Server list
        /// </summary>
        [Serialize(StorageRelevancy.Preference)]
        public string ServerId
        {
            get { return this.m_sServerId; }
            set { this.m_sServerId = value; }
        }
        

        #endregion

         #region Overloads

        /// <summary>
        /// For example, internal id "away" mapped to server id "busy" gives
        /// "PresenceStatusMap(away:busy)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("PresenceStatusMap({0}:{1})", this.InternalId, this.ServerId);
        }

        #endregion
    }


    /// <summary>
    /// Summary description for PresenceStatusParams.
    /// </summary>
    public class PresenceStatusParams	: Parameter
	{
        #region Fields
        /// <summary>
        /// Null until the owner assigns the server's statuses. Unlike StatusMap and
        /// LastServerStatus, this is not marked for serialization.
        /// </summary>
        private PresenceStatus[] m_arrServerStatus;
        private List<PresenceStatusMap> m_listPresenceStatusMap = new List<PresenceStatusMap>();
        private List<string> m_listLastServerStatus = new List<string>();
        private Hashtable m_htInternalToServer = new Hashtable();
        #endregion

        public PresenceStatusParams()
		{
		}

        #region Public Methods and Properties
        [Serialize(StorageRelevancy.Preference)]
        public List<PresenceStatusMap> StatusMap
        {
            // Only the reference is read-only; callers and UpdateStatusMap change the list in
            // place.
            get { return this.m_listPresenceStatusMap; }
        }

        public Hashtable HtInternalToServer
        {
            get 
            {
                // Rebuilt from StatusMap on every read, so it always mirrors the list. Every read
                // returns the same Hashtable instance, and the next read clears it.
                m_htInternalToServer.Clear();
                foreach (PresenceStatusMap map in m_listPresenceStatusMap)
                {
                    // Hashtable.Add throws if two entries share an InternalId. UpdateStatusMap
                    // keeps internal ids unique by updating entries in place.
                    m_htInternalToServer.Add(map.InternalId, map.ServerId);
                }
                return m_htInternalToServer;
            }
        }

        /// <summary>
        /// Ids of server status last used
        /// </summary>
        [Serialize(StorageRelevancy.Preference)]
        public List<string> LastServerStatus
        {
            get { return this.m_listLastServerStatus; }
        }

        /// <summary>
        /// array with strings of PresenceStatus Ids from server
        /// </summary>
        public PresenceStatus[] ServerStatus
        {
            get { return this.m_arrServerStatus; }
            set { this.m_arrServerStatus = value; }
        }

        /// <summary>
        /// updates ServerId and InternalId in StatusMap param for given Id
        /// </summary>
        /// <param name="statusInternal">internal status object</param>
        /// <param name="statusServer">associated server status object</param>
        public void UpdateStatusMap(PresenceStatus statusInternal, PresenceStatus statusServer)
        {
             // A null server status is ignored, so an existing entry keeps its old server id.
             // statusInternal must not be null.
             bool bFound = false;
            if (statusServer != null)
            {
                // Every entry with this internal id is updated, not just the first. An entry is
                // appended only when none matched.
                foreach (PresenceStatusMap map in m_listPresenceStatusMap)
                {
                    if (map.InternalId == statusInternal.Id)
                    {
                        map.ServerId = statusServer.Id;
                        bFound = true;
                    }
                }
                if (!bFound)
                {
                    m_listPresenceStatusMap.Add(new PresenceStatusMap(statusInternal.Id, statusServer.Id));
                }
            }
        }
        #endregion
    }
}
