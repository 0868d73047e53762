/*
 * Conference participant backed by a Contact, built either from a raw name, phone number and
 * email, or from an existing Contact. Either way the Uri comes from a phone number when one is
 * present. The class also holds a per-instance guid Id, runs commands from the inherited
 * CommandManager, and declares the MemberStates enum that MemberNew uses to work out Active.
 */
using System;
using System.Text;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneProviderUtils;
using Siemens.Runtime;
using Uri = Siemens.Runtime.Uri;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a Member <see cref="MemberNew">Object</see>.
    /// </summary>
    public class Member : MemberNew
    {
        /// <summary>
        /// Creates an instance of the <see cref="Member"/>
        /// class.
        /// </summary>
        public Member(Conference conference, string sText, string sTel, string sEmail)
            : base(conference)
        {
            // A fresh Contact is made and named sText. Phone and email entries are added only when
            // their strings are non-empty.
            _Contact = new Contact();
            _Contact.Name = sText;
            if (!string.IsNullOrEmpty(sTel))
            {
                // The number is reduced with E164Convert in RFC3966 vanity mode first, so the Uri
                // and the stored CommAddr both use the reduced form.
                sTel = E164Convert.Reduce(sTel, true, E164Convert.VanityModes.RFC3966);
                _Uri = new Uri(sTel);
                // A leading '+' puts the reduced number into both value arguments of the CommAddr.
                // Otherwise the second value argument is left as an empty string.
                if (sTel.StartsWith("+"))
                {
                    CommAddr icommAddr = (new CommAddr(-1, -1, "Phone", sTel, sTel, "tel") { Usage = CommAddr.PredefinedUsages.Business.ToString() });
                    _Contact.AddCommAddr(icommAddr);
                }
                else
                {
                    CommAddr icommAddr = (new CommAddr(-1, -1, "Phone", sTel, "", "tel") { Usage = CommAddr.PredefinedUsages.Business.ToString() });
                    _Contact.AddCommAddr(icommAddr);
                }
            }
            // The email becomes a "mailto" CommAddr, using the same string for both value
            // arguments.
            if (!string.IsNullOrEmpty(sEmail))
            {
                CommAddr icommAddr = (new CommAddr(-1, -1, "Email", sEmail, sEmail, "mailto") { Usage = CommAddr.PredefinedUsages.OLAlias.ToString() });
                _Contact.AddCommAddr(icommAddr);
            }

        }

        /// <summary>
        /// This constructor does not copy the contact's name into Text. Uri stays null when the
        /// contact has no "tel" address.
        /// </summary>
        public Member(Conference conference, Contact contact)
            : base(conference)
        {
            _Contact = contact;

            string telNumber;
            if (_Contact.CommAddrs.Length > 0)
            {
                // get the phone number
                telNumber = "";
                foreach (CommAddr commaddr in _Contact.CommAddrs)
                {
                    // The format match ignores case. The return stops at the first "tel" address,
                    // preferring InternationalValue and falling back to UserValue when it is
                    // empty.
                    if (string.Compare(commaddr.Format, "tel", true) == 0)
                    {
                        telNumber = commaddr.InternationalValue;
                        if (string.IsNullOrEmpty(commaddr.InternationalValue)) telNumber = commaddr.UserValue;
                        _Uri = new Uri(telNumber);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Unique Id of member (guid)
        /// </summary>
        public virtual string Id
        {
            get { return m_sId; }
            protected set { m_sId = value; }
        }

        /// <summary>
        /// Uri of the member
        /// </summary> 
        public virtual Uri Uri
        {
            get
            {
                return _Uri;
            }
            protected set
            {
                _Uri = value;
            }
        }

        /// <summary>
        /// Contact of the member
        /// </summary>
        public Contact Contact
        {
            get
            {
                return _Contact;
            }
            set
            {
                _Contact = value;
            }
        }

        /// <summary>
        /// Invokes a command of a member.
        /// </summary>
        /// <param name="sId">Command Id</param>
        public virtual void InvokeCommand(string sId)
        {
            // Unknown ids return quietly, and so do commands that are null, unavailable or
            // disabled. No error is reported.
            if (!CommandManager.ContainsKey(sId)) return;
            Command command = CommandManager[sId];
            if (command != null &&
                command.Available &&
                command.Enabled)
            {
                command.Invoke();
            }
        }

        /// <summary>
        /// Changes the uri of a member
        /// </summary>
        public virtual ResultArgs ChangeUriRequest(Uri uri)
        {
            // The base returns a failure ResultArgs. Subclasses override this to actually change
            // the Uri.
            return new ResultArgs("Method 'ChangeDialInRequest' is not implemented.", "");
        }

        /// <summary>
        /// Initializes all commands of the member with an "enabled" default value
        /// </summary>
        protected virtual void InitializeCommands()
        {
        }

        /// <summary>
        /// Returns the <see cref="System.String">string</see> representation 
        /// of the <see cref="Member">Object</see>.
        /// </summary>
        /// <returns>The <see cref="System.String">string</see> representation 
        /// of the <see cref="Member">Object</see></returns>
        public override string ToString()
        {
            var strb = new StringBuilder("Member: ");
            return strb.ToString();
        }

        /// <summary>
        /// MemberNew.Active counts None, Connecting and Failed as inactive, and every other state
        /// as active.
        /// </summary>
        public enum MemberStates
        {
            None,
            Connecting,
            Failed,
            Connected,
            Speaking,
            Muted,
            MutedByModerator
        }

        /// <summary>
        /// Each instance gets a new guid at construction. Subclasses may replace it through the
        /// protected setter.
        /// </summary>
        private string m_sId = Guid.NewGuid().ToString();
        private Uri _Uri;
        private Contact _Contact;
    }
}
