namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Serialization;

    /// <summary>
    /// A browser pane that was open when the client shut down: its id and address, so the pane
    /// is opened again at the next start.
    /// </summary>
    public class OpenedBrowser
    {
        private string m_sBoxId = "";
        private string m_sUrl = "";

        public OpenedBrowser()
        {
        }

        public OpenedBrowser(string sBoxId, string sUrl)
        {
            this.BoxId = sBoxId;
            this.Url = sUrl;
        }

        [Serialize]
        public string BoxId
        {
            get
            {
                return this.m_sBoxId;
            }
            set
            {
                this.m_sBoxId = (value == null) ? "" : value;
            }
        }

        [Serialize]
        public string Url
        {
            get
            {
                return this.m_sUrl;
            }
            set
            {
                this.m_sUrl = (value == null) ? "" : value;
            }
        }
    }
}
