namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Serialization;
    using System.Collections;

    /// <summary>
    /// Settings of the web links: the links of the menu, the panes that were open at the last
    /// shutdown and the ids of the panes the user closed. Adding, changing or deleting a link
    /// raises the matching event with the link's index.
    /// </summary>
    public class BrowserParameters : Parameter
    {
        private List<Link> m_listUrls = new List<Link>();
        private List<OpenedBrowser> m_listOpenedBrowser = new List<OpenedBrowser>();
        private List<LastDialogParameter> m_listLastDialogParameters = new List<LastDialogParameter>();

        public event LinkHandler LinkAdded;
        public event LinkHandler LinkChanged;
        public event LinkHandler LinkDeleted;

        /// <summary>
        /// The links of the menu, in menu order.
        /// </summary>
        [Serialize(StorageRelevancy.User)]
        public List<Link> Urls
        {
            get
            {
                return this.m_listUrls;
            }
        }

        [Serialize(StorageRelevancy.User)]
        public List<OpenedBrowser> OpenedBrowser
        {
            get
            {
                return this.m_listOpenedBrowser;
            }
        }

        [Serialize(StorageRelevancy.User)]
        public List<LastDialogParameter> LastDialogParameters
        {
            get
            {
                return this.m_listLastDialogParameters;
            }
        }

        /// <summary>
        /// The first link with the address, or null.
        /// </summary>
        public Link GetUrl(string sUrl)
        {
            foreach (Link link in this.m_listUrls)
            {
                if (link.Url == sUrl)
                {
                    return link;
                }
            }
            return null;
        }

        /// <summary>
        /// The first kept id of a closed pane for the address, or null.
        /// </summary>
        public LastDialogParameter FindLastDialogparameter(string sUrl)
        {
            foreach (LastDialogParameter param in this.m_listLastDialogParameters)
            {
                if (param.Url == sUrl)
                {
                    return param;
                }
            }
            return null;
        }

        public void AddLink(Link link)
        {
            this.m_listUrls.Add(link);
            if (this.LinkAdded != null)
            {
                this.LinkAdded(this, this.m_listUrls.Count - 1, link);
            }
        }

        /// <summary>
        /// Gives the listed link a new text and address.
        /// </summary>
        public void ChangeLink(Link link, string sText, string sUrl)
        {
            int index = ((IList) this.m_listUrls).IndexOf(link);
            if (index < 0)
            {
                return;
            }
            link.Text = sText;
            link.Url = sUrl;
            if (this.LinkChanged != null)
            {
                this.LinkChanged(this, index, link);
            }
        }

        public void DeleteLink(Link link)
        {
            int index = ((IList) this.m_listUrls).IndexOf(link);
            if (index < 0)
            {
                return;
            }
            this.m_listUrls.Remove(link);
            if (this.LinkDeleted != null)
            {
                this.LinkDeleted(this, index, link);
            }
        }

        public override OptionControl[] CreateOptionControls()
        {
            return new OptionControl[] { new BrowserOptionControl(this) };
        }
    }
}
