/*
 * Event data that names a tab page and the reason the event was raised. Both values are fixed when
 * the object is built and can only be read afterwards.
 */
namespace Siemens.Windows.Forms
{
    public class TabPageEventArgs : System.EventArgs
    {
        private TabPage tabPage;
        private TabPageEventReason reason;

        /// <summary>
        /// Neither argument is checked, so TabPage can be null.
        /// </summary>
        public TabPageEventArgs(TabPage tabPage, TabPageEventReason reason)
        {
            this.tabPage = tabPage;
            this.reason = reason;
        }

        public TabPage TabPage
        {
            get
            {
                return tabPage;
            }
        }

        public TabPageEventReason Reason
        {
            get
            {
                return reason;
            }
        }
    }
}
