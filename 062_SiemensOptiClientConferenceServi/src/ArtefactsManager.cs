using System;
using Siemens.Collections.Generic;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// This class manages all Artefacts contained within a conference.
    /// </summary>
    public abstract class ArtefactsManager : ListManager<Artefact>
    {
        #region public methods

        /// <summary>
        /// Results of adding an artefact
        /// </summary>
        public class ArtefactResultArgs : ResultArgs
        {
            private Artefact m_artefact;

            public ArtefactResultArgs(Exception exception)
                : base(exception)
            {

            }

            public ArtefactResultArgs(string sProblemText, string sSolutionText)
                : base(sProblemText, sSolutionText)
            {

            }

            /// <summary>
            /// This is the success form, built with base(true). Only it carries an artefact; the
            /// failure constructors leave Artefact null.
            /// </summary>
            public ArtefactResultArgs(Artefact artefact)
                : base(true)
            {
                m_artefact = artefact;
            }

            public Artefact Artefact
            {
                get
                {
                    return m_artefact;
                }
            }
        }
        #endregion

        #region private fields
        private Conference m_conference;
        #endregion

        #region protected available methods

        /// <summary>
        /// received from the protocol 
        /// </summary>
        protected bool AddArtefact(Artefact artefact)
        {
            return base.Add(artefact);
        }

        /// <summary>
        /// received from the protocol 
        /// </summary>
        protected void RemoveArtefact(Artefact artefact)
        {
            base.Remove(artefact);
        }
        #endregion


        #region internal available properties

        /// <summary>
        /// gets or sets the my Conference to which this ArtefactsManager belongs.
        /// </summary>
        protected internal Conference Conference
        {
            get
            {
                return m_conference;
            }
            // Set by the Conference constructor, so it stays null until the manager is passed into
            // a Conference.
            internal set
            {
                m_conference = value;
            }
        }
        #endregion
        #region public available methods

        /// <summary>
        /// requests the adding of an artefact to the server
        /// </summary>
        /// <param name="sUrl">url to the artefact</param>
        /// <returns>results</returns>
        public virtual ArtefactResultArgs AddArtefactRequest(string sUrl)
        {
            return new ArtefactResultArgs("Method 'AddArtefactRequest' is not implemented.", "");
        }

        /// <summary>
        /// requests the removing of an artefact
        /// </summary>
        /// <param name="artefact">artefact to remove</param>
        public virtual ResultArgs RemoveArtefactRequest(Artefact artefact)
        {
            return new ResultArgs("Method 'RemoveArtefactRequest' is not implemented.");
        }
        #endregion

    }
}
