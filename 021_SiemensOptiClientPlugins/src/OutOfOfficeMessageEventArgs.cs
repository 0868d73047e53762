/*
 * Immutable event data for an out-of-office notice: an email address, a status flag and a message
 * text, each set once by the constructor and read back through getters.
 */
using System;

namespace Siemens.OptiClient.Plugins
{
    /// <summary>
    /// Represents the Out Of Office Message Status Eventhandler
    /// </summary>
    public class OutOfOfficeMessageEventArgs : EventArgs
    {
        private bool m_OOOStatus;
        private string m_email = "";
        private string m_OOOMessage = "";

        public OutOfOfficeMessageEventArgs(string email, bool oOOStatus, string oOOMessage)
        {
            // Arguments are stored as given, so a null argument replaces the empty-string default.
            m_email = email;
            m_OOOStatus = oOOStatus;
            m_OOOMessage = oOOMessage;
        }

        public string Email
        {
            get { return m_email; }
        }

        public bool OOOStatus
        {
            get { return m_OOOStatus; }
        }

        public string OOOMessage
        {
            get { return m_OOOMessage; }
        }
    }
}
