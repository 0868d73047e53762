using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Event arguments class used for a PresenceStatus
    /// </summary>
    public class PresenceStatusEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// A reference to the new presence status object
        /// </summary>
        private PresenceStatus m_presenceStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PresenceStatusEventArgs(PresenceStatus presenceStatus)
        {
            // The reference is stored as given, so handlers share the sender's PresenceStatus
            // object, and a null passed in is passed through as null.
            m_presenceStatus = presenceStatus;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A reference to the new presence status
        /// </summary>
        public PresenceStatus PresenceStatus
        {
            // It is read-only, so every handler receives the same status.
            get { return m_presenceStatus; }
        }

        #endregion
    }
}
