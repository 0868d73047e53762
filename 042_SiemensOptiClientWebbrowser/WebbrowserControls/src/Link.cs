namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Serialization;

    /// <summary>
    /// Raised for a link of BrowserParameters.Urls at its index.
    /// </summary>
    public delegate void LinkHandler(object sender, int index, Link link);

    /// <summary>
    /// A web link of the menu: the text shown and the address opened.
    /// </summary>
    public class Link
    {
        private string m_sText = "";
        private string m_sUrl = "";

        public Link()
        {
        }

        public Link(string sText, string sUrl)
        {
            this.Text = sText;
            this.Url = sUrl;
        }

        [Serialize]
        public string Text
        {
            get
            {
                return this.m_sText;
            }
            set
            {
                this.m_sText = (value == null) ? "" : value;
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
