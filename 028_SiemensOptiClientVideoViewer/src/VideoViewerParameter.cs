/*
 * Holds the video viewer's enabled flag as a Parameter.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.VideoViewer
{
    /// <summary>
    /// Parameters for the video observer.
    /// </summary>
    public class VideoViewerParameter : Parameter
    {
        #region private members

        /// <summary>
        /// Off until set; the Serialize attribute on Enabled ties the stored value to project-level
        /// storage.
        /// </summary>
        private bool m_bEnabled = false;

        #endregion private members
        
        #region public properties

        /// <summary>
        /// Enabled flag.
        /// </summary>
        [Serialize(StorageRelevancy.Project)]
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        #endregion
    }
}
