using System;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents Web conferences, slides etc. outside the telephone conference.
    /// </summary> 
    public class Artefact
    {
        /// <summary>
        /// fires when the value of the property 'Url' has changed
        /// </summary>
        public event EventHandler UrlChanged;

        //fields
        private string m_sUrl = "";
        private Conference m_conference = null;
        private CommandManager m_managerCommands = new CommandManager();
        #region constructor/destructor

        /// <summary>
        /// Protected, so only subclasses create artefacts. The URL is stored directly and does not
        /// raise UrlChanged.
        /// </summary>
        protected Artefact(Conference conference, string sUrl)
        {
            m_conference = conference;
            m_sUrl = sUrl;
        }
        #endregion

        #region public available properties

        public Siemens.OptiClient.Common.Commands.CommandManager CommandManager
        {
            get
            {
                return m_managerCommands;
            }
        }


        /// <summary>
        /// gets the Conference to which this Artefact belongs
        /// </summary>
        public Conference Conference
        {
            get
            {
                return m_conference;
            }
        }

        /// <summary>
        /// gets the url to the artefact or sets the url
        /// </summary>
        public string Url
        {
            get
            {
                return m_sUrl;
            }
            // UrlChanged is raised only when the new value differs by string equality. Assigning
            // the same URL again is silent.
            protected set
            {
                if (m_sUrl == value)
                    return;

                m_sUrl = value;

                OnUrlChanged();
            }
        }
        #endregion

        /// <summary>
        /// The null check guards against raising the event with no subscribers. Overrides should
        /// call the base method, or UrlChanged will stop firing.
        /// </summary>
        protected virtual void OnUrlChanged()
        {
            if (UrlChanged != null)
                UrlChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Changes the shared URL in the conference
        /// All participants will see the request
        /// </summary>
        public virtual bool ChangeToRequest(string sUrl)
        {
            return false;
        }
    }
}
