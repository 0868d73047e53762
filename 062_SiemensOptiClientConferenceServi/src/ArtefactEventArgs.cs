using System;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Event arguments for media related events.
    /// </summary>
    public class ArtefactEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of the <see cref="ArtefactEventArgs"/>
        /// class.
        /// </summary>
        public ArtefactEventArgs(string artefact)
        {
            // The artefact string is stored as given; null is not rejected.
            m_Artefact = artefact;
        }

        /// <summary>
        /// Gets the artefact.
        /// </summary>
        public string Artefact
        {
            get
            {
                return m_Artefact;
            }
        }

        //==============================================================

        private string m_Artefact;
    }
}
