/*
 * Carries a video panel and an accompanying text to event handlers; both are fixed at construction
 * and exposed read-only.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.VideoViewer
{
    public class VideoEventArgs : System.EventArgs
    {
        #region private members

        private Panel m_panel;
        private string m_sText;

        #endregion private members

        #region ctor

        /// <summary>
        /// Either argument may be null; no check is made.
        /// </summary>
        public VideoEventArgs(Panel panel, string sText)
        {
            m_panel = panel;
            m_sText = sText;
        }
        #endregion ctor

        #region public properties

        public string Text { get { return m_sText; } }
        public Panel Panel { get { return m_panel; } }

        #endregion public properties
    }
}
