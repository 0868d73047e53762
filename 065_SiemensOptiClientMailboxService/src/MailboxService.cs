using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using System;

namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// The base class for services defined by a plugin for to get mailbox messages.
    /// </summary>
    public abstract class MailboxService : Service
    {
        #region Public events

        /// <summary>
        /// Occurs when the voice mail is received.
        /// </summary>
        public event EventHandler<VoiceMailReceivedEventArgs> VoiceMailReceived;

        #endregion

        #region MailboxService constructors

        /// <summary>
        /// Constructs a <see cref="MailboxService"/> object with the given values.
        /// </summary>
        /// <param name="plugin"> creator of the service.</param>
        /// <param name="sName"> the name of the service.</param>
        /// <param name="managerMailboxIdentifier">the manager which manages the mailbox identifiers.</param>
        public MailboxService(Plugin plugin, string sName, MailboxIdentifierManager managerMailboxIdentifier) : 
            base(plugin, sName, string.Empty, false)
        {
            // The manager is stored as given with no null check, so MailboxIdentifierManager may
            // return null if the plugin passes none.
            m_managerMailboxIdentifier = managerMailboxIdentifier;
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Invokes the <see cref="VoiceMailReceived"/> event and notifies it's invokation list.
        /// </summary>
        /// <param name="e">passed event arguments</param>
        protected virtual void OnVoiceMailReceived(VoiceMailReceivedEventArgs e)
        {
            // The check avoids a NullReferenceException when no handler is attached. The event
            // field is read twice, so a handler removed on another thread between the two reads
            // can still make the call fail.
            if (VoiceMailReceived != null)
            {
                VoiceMailReceived(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Readonly property.
        /// Gets the mailbox identifier manager.
        /// </summary>
        public MailboxIdentifierManager MailboxIdentifierManager
        {
            get
            {
                return m_managerMailboxIdentifier;
            }
        }

        /// <summary>
        /// Gets the web access command.
        /// </summary>
        public MailboxCommand WebAccessCommand
        {
            get
            {
                // This stays null until a derived service assigns a command, so callers must
                // handle a missing web access command.
                return m_commandWebAccess;
            }
            protected set
            {
                m_commandWebAccess = value;
            }
        }

        /// <summary>
        /// Command to open the web access page.
        /// </summary>
        private MailboxCommand m_commandWebAccess;

        /// <summary>
        /// Mailbox identifier manager.
        /// </summary>
        private MailboxIdentifierManager m_managerMailboxIdentifier;
    }
}
