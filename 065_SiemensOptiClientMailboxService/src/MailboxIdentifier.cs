using System;
using Siemens.Runtime;

namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// This class represents information on a mailbox identifier managed
    /// by a device.
    /// </summary>
    /// <remarks>
    /// This class is required by <see cref="MailboxIdentifierManager"/>.
    /// </remarks>
    public class MailboxIdentifier
    {
        #region  MailboxIdentifier Members

        /// <summary>
        /// Is raised whenever the identifier changed.
        /// </summary>
        public event EventHandler IdentifierChanged;

        /// <summary>
        /// Holds the Mailbox Identifier.
        /// </summary>
        public string Identifier
        {
            get
            {
                return m_sIdentifier;
            }

            // Only derived classes can change the identifier, so outside callers go through
            // ChangeIdentifierRequest instead.
            protected set
            {
                // stop if the value didn't change

                if (m_sIdentifier == value)
                {
                    // An equal value returns early, so IdentifierChanged fires only on a real
                    // change; setting the same string twice raises one event.
                    return;
                }

                // set member

                m_sIdentifier = value;

                // notify change

                OnIdentifierChanged();
            }
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Notifies when the identifier has changed.
        /// </summary>
        protected virtual void OnIdentifierChanged()
        {
            // With no subscribers the event field is null, and invoking it would throw a
            // NullReferenceException.
            if (IdentifierChanged == null)
            {
                return;
            }

            IdentifierChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Requests a change of information
        /// on the mailbox identifier.
        /// </summary>
        /// <param name="sIdentifier">determines the mailbox identifier.</param>
        /// <returns>The operation result.</returns>
        public virtual ResultArgs ChangeIdentifierRequest(string sIdentifier)
        {
            // The default implementation returns a failure result and leaves the identifier
            // unchanged until a derived class overrides it.
            return new ResultArgs(
                "Method 'ChangeIdentifierRequest' is not implemented.", "");
        }

        #endregion

        #region MailboxIdentifier constructor

        /// <summary>
        /// Constructs a <see cref="MailboxIdentifier"/> object with no initial content.
        /// </summary>
        public MailboxIdentifier()
        {

        }

        /// <summary>
        /// Holds the identifier for mailbox.
        /// </summary>
        private string m_sIdentifier;

        #endregion
    }
}
