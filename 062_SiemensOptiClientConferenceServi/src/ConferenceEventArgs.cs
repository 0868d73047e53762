using System;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Event arguments for conference related events.
    /// </summary>
    public class ConferenceEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of the <see cref="ConferenceEventArgs"/>
        /// class.
        /// </summary>
        public ConferenceEventArgs(Conference conference)
        {
            m_conference = conference;
        }

        /// <summary>
        /// Gets the conference.
        /// </summary>
        public Conference Conference
        {
            get
            {
                return m_conference;
            }
        }

        //==============================================================

        private Conference m_conference;
    }
}
