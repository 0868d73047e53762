using Siemens.Collections.Generic;
using System;
using Siemens.Runtime;
using String = System.String;

namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// The base class for a mailbox identifier manager.
    /// </summary>
    /// <remarks> This class is required by the class <see cref="MailboxService"/>.</remarks>
    public abstract class MailboxIdentifierManager : ListManager<MailboxIdentifier>
    {
        #region MailboxIdentifierResultArgs class
        /// <summary>
        /// The class is a subclass of <see cref="ResultArgs"/>.
        /// It inherits the same functionality and is enhanced by member <see cref="MailboxIdentifier"/>.
        /// </summary>
        public class MailboxIdentifierResultArgs : ResultArgs
        {
            #region MailboxIdentifierResultArgs constructor
            /// <summary>
            /// Constructs an exception <see cref="MailboxIdentifierResultArgs"/> object with the given values.
            /// </summary>
            /// <param name="exception"> the wrapped exception.</param>
            public MailboxIdentifierResultArgs(Exception exception) : base(exception)
            {
            }

            /// <summary>
            /// Constructs a problem <see cref="MailboxIdentifierResultArgs"/> object with the given values.
            /// </summary>
            /// <param name="sProblemText"> holds the problem description.</param>
            /// <param name="sSolutionText"> gives advice of what to do to solve the problem.</param>
            public MailboxIdentifierResultArgs(String sProblemText, String sSolutionText) : base(sProblemText, sSolutionText)
            {
            }

            /// <summary>
            /// Constructs a <see cref="MailboxIdentifierResultArgs"/> object describing a success.
            /// </summary>
            public MailboxIdentifierResultArgs(MailboxIdentifier mailboxidentifier) : base(true)
            {
                // Stores the identifier as given; the shown code never checks it, so a null
                // identifier makes a success result with a null MailboxIdentifier.
                m_mailboxidentifier = mailboxidentifier;
            }
            #endregion

            #region ServiceResultArgs members
            /// <summary>
            /// Readonly property.
            /// Gets the mailbox identifier.
            /// </summary>
            public MailboxIdentifier MailboxIdentifier
            {
                // Returns the identifier only when the success constructor was used; the exception
                // and problem constructors leave it null.
                get
                {
                    return m_mailboxidentifier;
                }
            }

            /// <summary>
            /// Holds the Mailbox Identifier.
            /// </summary>
            private MailboxIdentifier m_mailboxidentifier;
            #endregion
        }
        #endregion

        #region IMailboxIdentifierManager members
        /// <summary>
        /// Sends a request to the managed device to set a new registration information and to activate it.
        /// </summary>
        /// <param name="sUrl"> contains the mailbox identifier.</param>
        public virtual MailboxIdentifierResultArgs AddMailboxIdentifierRequest(String sUrl)
        {
            // The default implementation reports a failure result instead of throwing, so derived
            // managers that support adding must override this method.
            return new MailboxIdentifierResultArgs(
                "Method 'AddMailboxIdentifierRequest' is not implemented.", "");
        }

        /// <summary>
        /// Sends a request to the managed device to delete a registration information.
        /// </summary>
        /// <param name="mailboxidentifier">mailboxidentifier determines the mailbox identifier which is to be deleted.</param>
        public virtual ResultArgs RemoveMailboxIdentifierRequest(MailboxIdentifier mailboxidentifier)
        {
            // Returns the derived MailboxIdentifierResultArgs type as a plain ResultArgs, so
            // callers see a failure whose MailboxIdentifier is null.
            return new MailboxIdentifierResultArgs(
                "Method 'RemoveMailboxIdentifierRequest' is not implemented.", "");
        }
        #endregion

        #region MailboxIdentifierManager constructor
        /// <summary>
        /// Constructs the mailbox identifier manager.
        /// </summary>
        protected MailboxIdentifierManager()
        {

        }
        #endregion

    }
}
