namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Serialization;

    /// <summary>
    /// The id of a browser pane the user closed, kept for its address so that the next pane for
    /// that address gets the same id.
    /// </summary>
    public class LastDialogParameter
    {
        private string m_sExtendedId = "";
        private string m_sUrl = "";

        public LastDialogParameter()
        {
        }

        public LastDialogParameter(string sExtendedId, string sUrl)
        {
            this.ExtendedId = sExtendedId;
            this.Url = sUrl;
        }

        [Serialize]
        public string ExtendedId
        {
            get
            {
                return this.m_sExtendedId;
            }
            set
            {
                this.m_sExtendedId = (value == null) ? "" : value;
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
