using System;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a ContactMember <see cref="Member">Object</see>.
    /// </summary>
    public class ContactMember : Member
    {
        private Contact m_contact;
        /// <summary>
        /// Creates an instance of the <see cref="ContactMember"/>
        /// class.
        /// </summary>
        public ContactMember(Conference conference, Contact contact)
            : base(conference, contact)
        {
            // The contact must be non-null, because the constructor subscribes to its Changed
            // event right away.
            m_contact = contact;
            m_contact.Changed += Contact_Changed;

            // Calls the handler once by hand so Text is filled before the first change
            // notification arrives.
            Contact_Changed(null, EventArgs.Empty);
        }

        private void Contact_Changed(object sender, EventArgs e)
        {
            // Text follows the contact's string form and is refreshed each time the contact raises
            // Changed.
            Text = m_contact.ToString();
        }

        /// <summary>
        /// Gets value which specifies if member is moderator of the <see cref="Conference"/>.
        /// </summary>
        public virtual bool Moderator
        {
            get
            {
                return m_bModerator;
            }
            protected set
            {
                // Raises ModeratorChanged only on a real change; note that a new member starts out
                // as moderator.
                if (m_bModerator == value) return;
                m_bModerator = value;
                OnModeratorChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of the member as moderator 
        /// is changed.
        /// </summary>
        public event EventHandler ModeratorChanged;
        /// <summary>
        /// Called whenever the member is set/unset as moderator.
        /// </summary> 
        protected virtual void OnModeratorChanged()
        {
            if (ModeratorChanged != null) ModeratorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Requests to set/unset the member as moderator.
        /// </summary> 
        public virtual ResultArgs ChangeModeratorRequest(bool bModerator)
        {
            // The base implementation always returns a result with a problem text; a derived class
            // must override it.
            return new ResultArgs("Method 'ChangeModeratorRequest' is not implemented.");
        }

        /// <summary>
        /// Returns the <see cref="string">string</see> representation of the 
        /// <see cref="Member">Object</see>.
        /// </summary>
        /// <returns>The <see cref="string">string</see> representation of the 
        /// <see cref="Member">Object</see></returns>
        public override string ToString()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder("ContactMember - ");

            // Uses the base Contact property, which may point to a different object than m_contact
            // if Contact was reassigned.
            strb.Append("Contact = '" + Contact.ToString());
            strb.Append("' - Moderator = ");
            strb.Append(m_bModerator.ToString());

            return strb.ToString();
        }

        /// <summary>
        /// Ungregister Contact_Changed event
        /// </summary>
        public virtual void UnregisterEvents()
        {
            // Must be called when the member is dropped, otherwise the contact's event keeps this
            // member alive and keeps updating its Text.
            m_contact.Changed -= Contact_Changed;
        }
        //==============================================================

        private bool m_bModerator = true;
    }
}
