using System;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;


namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a <see cref="ContactMember"/> manager.
    /// </summary>
    public abstract class ContactMembersManager : ListManager<ContactMember>
    {
        /// <summary>
        /// The owning conference is assigned only from within this assembly, through the internal
        /// setter below.
        /// </summary>
        private Conference m_conference;

        protected bool AddContactMember(ContactMember contactmember)
        {
            return Add(contactmember);
        }

        protected void RemoveContactMember(ContactMember contactmember)
        {
            Remove(contactmember);
        }

        /// <summary>
        /// Requests the creation of a new instance of a member and 
        /// the adding to the <see cref="ContactMembersManager"/>.
        /// </summary>
        public virtual ContactMemberResultArgs AddContactMemberRequest(Contact contact)
        {
            // The base request reports that it is not implemented instead of adding a member.
            return new ContactMemberResultArgs("Method 'AddContactMemberRequest' is not implemented.", "");
        }

        /// <summary>
        /// Requests to remove a specific <see cref="ContactMember"/>
        /// from the manager.
        /// </summary>
        public virtual ResultArgs RemoveContactMemberRequest(ContactMember contactmember)
        {
            return new ResultArgs("Method 'RemoveContactMemberRequest' is not implemented.", "");
        }

        /// <summary>
        /// Derived and in-assembly code may read the conference; only in-assembly code may set it.
        /// </summary>
        internal protected Conference Conference
        {
            get
            {
                return m_conference;
            }
            internal set
            {
                m_conference = value;
            }
        }

        /// <summary>
        /// Represents result information of
        /// <see cref="ContactMember">Member</see>.
        /// </summary> 
        public class ContactMemberResultArgs : ResultArgs
        {
            //=== members =================================================

            private ContactMember m_contactmember;

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ContactMemberResultArgs"/>
            /// class.
            /// </summary>
            public ContactMemberResultArgs(Exception exception)
                : base(exception)
            {
            }

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ContactMemberResultArgs"/>
            /// class.
            /// </summary>
            public ContactMemberResultArgs(string problemText, string solutionText)
                : base(problemText, solutionText)
            {
            }

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ContactMemberResultArgs"/>
            /// class.
            /// </summary>
            public ContactMemberResultArgs(ContactMember contactmember)
                : base(true)
            {
                // This constructor alone marks the result as successful; the other two leave
                // ContactMember null.
                m_contactmember = contactmember;
            }

            /// <summary>
            /// Gets the contact member
            /// </summary> 
            public ContactMember ContactMember
            {
                get
                {
                    return m_contactmember;
                }
            }
        }

    }
}
