using System;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Event arguments for Member related events.
    /// </summary>
    public class MemberEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of the <see cref="MemberEventArgs"/>
        /// class.
        /// </summary>
        public MemberEventArgs(Member member)
        {
            // The member is stored as given, and may be null.
            m_member = member;
        }

        /// <summary>
        /// Gets the member.
        /// </summary>
        public Member Member
        {
            get
            {
                return m_member;
            }
        }

        //==============================================================

        private Member m_member;
    }
}
