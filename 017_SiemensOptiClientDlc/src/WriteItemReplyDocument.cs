using System.Runtime.InteropServices;
namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// Wraps the xml document, that is sent to the server to report the result of a write item.
    /// </summary>
    [ComVisible(false)]
    public class WriteItemReplyDocument
    {
        private string m_Filename;
        private XmlTransformer m_XmlTransformer;
        /// <summary>
        /// Stays false until the first item is added; a reply without items never gets an ItemList
        /// node.
        /// </summary>
        private bool m_ItemListExists = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public WriteItemReplyDocument(string filename)
        {
            // save the filename of the document
            m_Filename = filename;

            // create and initialize the XmlTransformer = helper class for xml operations
            m_XmlTransformer = new XmlTransformer(m_Filename);
            // The file must be loaded before the reason for contact can be set on it.
            m_XmlTransformer.LoadXmlFile();

            // set the reason for contact to "WriteItems"
            m_XmlTransformer.SetReasonForContactAction("WriteItems");
        }

        public string GetContent()
        {
            // Returns the document as it stands, so items added later are not included.
            return m_XmlTransformer.GetXmlDocAsString();
        }

        /// <summary>
        /// Adds a WorkpointItem node witht the given name to the document
        /// </summary>
        public void AddErrorItem(string itemName)
        {
            // if the 'Itemlist' doesn't exist, create it
            if (!m_ItemListExists)
            {
                // Both add methods share this flag, so the document gets exactly one ItemList
                // node, created before the first item of either kind is added.
                m_XmlTransformer.AddNode("WorkpointMessage/Message", "ItemList");
                m_ItemListExists = true;
            }

            // add item
            m_XmlTransformer.AddWpItem(itemName);
            // The item is added first so the status attribute has a node to attach to.
            m_XmlTransformer.AddAttributeToItem(itemName, "status", "failed");
        }

        /// <summary>
        /// Sets the attribute "status" of the reason for contact to the given string
        /// </summary>
        public void ChangeRFCStatusAttribute(string sStatusText)
        {
            m_XmlTransformer.SetReasonForContactStatus(sStatusText);
        }

        public void AddItem(string sItemName, string sValue)
        {
            // if the 'Itemlist' doesn't exist, create it
            if (!m_ItemListExists)
            {
                m_XmlTransformer.AddNode("WorkpointMessage/Message", "ItemList");
                m_ItemListExists = true;
            }

            // The item must exist before its value is set, since the value is applied by looking
            // the item up by name.
            m_XmlTransformer.AddWpItem(sItemName);
            m_XmlTransformer.SetValueOfItem(sItemName, sValue);
        }
    }
}
