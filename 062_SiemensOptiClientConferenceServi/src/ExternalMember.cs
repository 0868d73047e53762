using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a <see cref="Member">Object</see>.
    /// </summary>
    public class ExternalMember : Member
    {
        /// <summary>
        /// Creates an instance of the <see cref="ExternalMember"/>
        /// class.
        /// </summary>
        protected ExternalMember(Conference conference, string sText, string sTel, string sEmail)
            : base(conference, sText, sTel, sEmail)
        {
            // Sets Text through the base property, so the derived setter's contact-name update is
            // skipped here; the base constructor has already put the name on the contact.
            base.Text = sText;
            // Tel and Email are copied into the fields here without running their setters, so no
            // change events fire and no contact addresses are rebuilt during construction.
            m_sTel = sTel;
            m_sEmail = sEmail;
        }

        /// <summary>
        /// Gets the name of this member
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            protected set
            {
                base.Text = value;
                // Keeps the contact's name in step with the displayed text; this relies on Contact
                // not being null.
                Contact.Name = value;
            }
        }

        /// <summary>
        /// Gets the tel number of this member.
        /// </summary> 
        public virtual string Tel
        {
            get
            {
                return m_sTel;
            }
            protected set
            {
                // An unchanged number returns early, so the tel addresses are not rebuilt and no
                // event fires.
                if (m_sTel == value) return;
                m_sTel = value;

                // remove old CommAddr
                foreach (CommAddr c in Contact.CommAddrs)
                {
                    if (c.Format == "tel")
                    {
                        Contact.RemoveCommAddr(c);
                    }
                }
                // An empty or null number only clears the tel addresses; the Uri keeps its
                // previous value.
                if (!string.IsNullOrEmpty(m_sTel))
                {
                    // Unlike the Member constructor, the number is not reduced to E.164 here and
                    // is used exactly as given.
                    Uri = new Siemens.Runtime.Uri(m_sTel); 
                    Contact.AddCommAddr(new CommAddr(-1, -1, "Phone", m_sTel, m_sTel, "tel"));
                }
                OnTelChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of the number
        /// is changed.
        /// </summary>
        public event EventHandler TelChanged;
        /// <summary>
        /// Called whenever the number is changed.
        /// </summary>
        protected virtual void OnTelChanged()
        {
            if (TelChanged != null)
            {
                TelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the email address of this member.
        /// </summary> 
        public virtual string Email
        {
            get
            {
                return m_sEmail;
            }
            protected set
            {
                // An unchanged address returns early; otherwise all mailto addresses are replaced
                // by at most one new address.
                if (m_sEmail == value) return;
                m_sEmail = value;

                // remove old CommAddr
                foreach (CommAddr c in Contact.CommAddrs)
                {
                    if (c.Format == "mailto")
                    {
                        Contact.RemoveCommAddr(c);
                    }
                }
                if (!string.IsNullOrEmpty(m_sEmail))
                {
                    Contact.AddCommAddr(new CommAddr(-1, -1, "Email", m_sEmail, m_sEmail, "mailto"));
                }
                OnEmailChanged();
            }
        }
        /// <summary>
        /// The event is triggered whenever the state of the Email
        /// is changed.
        /// </summary>
        public event EventHandler EmailChanged;
        /// <summary>
        /// Called whenever the Email is changed.
        /// </summary>
        protected virtual void OnEmailChanged()
        {
            if (EmailChanged != null)
            {
                EmailChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes the contents of an external member
        /// </summary>
        public virtual ResultArgs ChangeToRequest(string sText, string sTel, string sEmail)
        {
            // The base implementation returns a result carrying a problem text and changes
            // nothing.
            return new ResultArgs("mehod not implemented");
        }

        /// <summary>
        /// Returns the <see cref="System.String">string</see> representation 
        /// of the <see cref="ExternalMember">Member</see>.
        /// </summary>
        /// <returns>The <see cref="System.String">string</see> representation 
        /// of the <see cref="ExternalMember">Member</see></returns>
        public override string ToString()
        {
            // Only the display text is included; the number and e-mail are left out.
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("Text = '");
            strb.Append(Text);
            strb.Append("'");

            return strb.ToString();
        }

        //=== private members =========================================
        private string m_sTel = "";
        private string m_sEmail = "";
    }
}
