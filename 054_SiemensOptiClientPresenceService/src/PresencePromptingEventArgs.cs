/*
 * Carries the subscriber string and the Contact for a PresencePromptRequest event; both values are
 * fixed by the constructor and cannot change afterwards.
 */
namespace Siemens.OptiClient.PresenceService
{
    using System;

    using Siemens.OptiClient.Base.Contacts;

    /// <summary>
    /// Event args class for the PresencePrompt event.
    /// </summary>
    public class PresencePromptingEventArgs : EventArgs
    {
        /// <summary>
        /// These public readonly fields expose the same values as the Subscriber and Contact
        /// properties.
        /// </summary>
        public readonly string m_sSubscriber;
        public readonly Contact m_contact;

        public PresencePromptingEventArgs(string sSubscriber, Contact contact)
        {
            this.m_sSubscriber = sSubscriber;
            this.m_contact = contact;
        }

        public string Subscriber
        {
            get
            {
                return this.m_sSubscriber;
            }
        }

        public Contact Contact
        {
            get
            {
                return this.m_contact;
            }
        }
    }
}
