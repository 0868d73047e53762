using System;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a <see cref="ExternalMember"/> manager.
    /// </summary>
    public abstract class ExternalMembersManager : ListManager<ExternalMember>
    {
        /// <summary>
        /// The owning conference is assigned only from within this assembly.
        /// </summary>
        private Conference m_conference;

        /// <summary>
        /// Returns the list manager's Add result; derived managers call this once a member has been
        /// created.
        /// </summary>
        protected bool AddExternalMember(ExternalMember externalmember)
        {
            return Add(externalmember);
        }

        protected void RemoveExternalMember(ExternalMember externalmember)
        {
            Remove(externalmember);
        }

        /// <summary>
        /// Requests the creation of a new instance of an external member and
        /// the adding to the <see cref="ExternalMembersManager"/>.
        /// </summary>
        public virtual ExternalMemberResultArgs AddExternalMemberRequest(string sText, string sTel, string sEmail)
        {
            // The base implementation gives a result carrying a problem text, and its
            // ExternalMember stays null.
            return new ExternalMemberResultArgs("Method 'AddExternalMemberRequest' is not implemented.", "");
        }

        /// <summary>
        /// Requests to remove a specific <see cref="ExternalMember"/>
        /// from the manager.
        /// </summary> 
        public virtual ResultArgs RemoveExternalMemberRequest(ExternalMember externalmember)
        {
            return new ResultArgs("Method 'RemoveExternalMemberRequest' is not implemented.", "");
        }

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
        /// <see cref="ExternalMember">Member</see>.
        /// </summary> 
        public class ExternalMemberResultArgs : ResultArgs
        {
            //=== members =================================================

            private ExternalMember m_externalmember;

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ExternalMemberResultArgs"/>
            /// class.
            /// </summary>
            public ExternalMemberResultArgs(Exception exception)
                : base(exception)
            {
            }

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ExternalMemberResultArgs"/>
            /// class.
            /// </summary>
            public ExternalMemberResultArgs(string problemText, string solutionText)
                : base(problemText, solutionText)
            {
            }

            /// <summary>
            /// Creates an instance of the
            /// <see cref="ExternalMemberResultArgs"/>
            /// class.
            /// </summary>
            public ExternalMemberResultArgs(ExternalMember externalmember)
                : base(true)
            {
                // The only constructor that marks success; this is where the external member is
                // attached.
                m_externalmember = externalmember;
            }

            /// <summary>
            /// Gets the external member
            /// </summary> 
            public ExternalMember ExternalMember
            {
                get
                {
                    return m_externalmember;
                }
            }
        }
    }
}
