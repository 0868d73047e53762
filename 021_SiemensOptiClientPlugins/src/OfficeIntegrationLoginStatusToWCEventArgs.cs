/*
 * Immutable event data pairing a login status flag with an account string; the constructor sets
 * both once and the getters only read them back.
 */
using System;

namespace Siemens.OptiClient.Plugins
{

    /// <summary>
    /// Represents the Office Integration Login Status Eventhandler
    /// </summary>
    public class OfficeIntegrationLoginStatusToWCEventArgs : EventArgs
    {
        private bool m_bLoginStatus;
        private string m_sAccount = "";

        public OfficeIntegrationLoginStatusToWCEventArgs(bool loginStatus, string account)
        {
            m_bLoginStatus = loginStatus;
            // This overwrites the empty-string default, so Account returns exactly what was
            // passed, including null.
            m_sAccount = account;
        }

        public bool LoginStatus
        {
            get { return m_bLoginStatus; }
        }
        public string Account
        {
            get { return m_sAccount; }
        }
    }

}
